// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): Game Center is
// never signed in; sign-in answers false on the next frame, reports answer false at once, the
// screens it would open are printed on the player log, and a leaderboard loads nothing. Written
// from what src/ calls.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static readonly ILocalUser user = new StandInLocalUser();

        public static ILocalUser localUser { get { return user; } }

        public static ILeaderboard CreateLeaderboard() { return new StandInLeaderboard(); }

        public static void ShowLeaderboardUI() { Debug.Log("social: show leaderboard"); }
        public static void ShowAchievementsUI() { Debug.Log("social: show achievements"); }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("social: report score " + score + " to " + board + " (not signed in)");
            if (callback != null) callback(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("social: report progress " + achievementID + " " + progress + " (not signed in)");
            if (callback != null) callback(false);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        bool underage { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        IUserProfile[] friends { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        long value { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        IScore localUserScore { get; }
        IScore[] scores { get; }
        void LoadScores(Action<bool> callback);
    }

    public interface IAchievement { }
    public interface IAchievementDescription { }

    /// <summary>The player, never signed in: Authenticate answers false on the next frame.</summary>
    class StandInLocalUser : ILocalUser
    {
        public string userName { get { return ""; } }
        public string id { get { return ""; } }
        public bool underage { get { return false; } }
        public bool authenticated { get { return false; } }
        public IUserProfile[] friends { get { return new IUserProfile[0]; } }

        public void Authenticate(Action<bool> callback)
        {
            PlayerLoop.Later(() =>
            {
                Debug.Log("social: sign-in refused (stand-in)");
                if (callback != null) callback(false);
            });
        }
    }

    /// <summary>A leaderboard that loads nothing: LoadScores answers false and no score is kept.</summary>
    class StandInLeaderboard : ILeaderboard
    {
        public string id { get; set; }
        public IScore localUserScore { get { return null; } }
        public IScore[] scores { get { return new IScore[0]; } }

        public void LoadScores(Action<bool> callback)
        {
            Debug.Log("social: load scores " + id + " (nothing loaded)");
            if (callback != null) callback(false);
        }
    }
}
