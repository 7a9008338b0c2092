/*
 * Lazily created singleton that works through Unity's Social API. Its first access starts
 * authentication. After a successful login, it loads one leaderboard and caches the player's rank,
 * the player's score and the top score. It reports scores, refreshing the cache after each
 * successful upload, and reports achievement progress. An init callback is called at once if login
 * has already succeeded, or when authentication finishes.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenterManager
    {
    static GameCenterManager _instance;
    private GameCenterSign signCallBack;
    private UploadLeaderboard uploadScoreCallback;
    private UploadAchievement upLoadEventCallBack;
    /// <summary>
    /// Set only by HandleAuthenticated. It stays false until the authentication result arrives.
    /// </summary>
    bool GameCenterState = false;

    private string userInfo;


    /// <summary>
    /// The same id is used for loading scores and for reporting them.
    /// </summary>
    string LeaderboardId = "BestScore_BlackHole";
    // 本地最高分
    long localScore;
    // 排行榜最高分
    long maxScore;
    // 排名
    int rank;
    private ILeaderboard leaderboard = null;
    GameCenterSign InitCallback;
    /// <summary>
    /// The private constructor makes Instance the only way to obtain the manager.
    /// </summary>
    private GameCenterManager()
        {
        }
    public static GameCenterManager Instance
        {
        get
            {
            // Init runs after _instance is assigned, so authentication starts on the very first
            // access.
            if (_instance == null)
                {
                _instance = new GameCenterManager();
                //初始化数据  
                _instance.Init();
                }
            return _instance;
            }
        }
    public long LocalScore { get { return localScore; } }

    public long MaxScore { get { return maxScore; } }

    public int Rank { get { return rank; } }



    void Init()
        {
        Social.localUser.Authenticate(HandleAuthenticated);
        }
    /// <summary>
    /// If login already succeeded, cb is called with true and dropped. Otherwise it is kept until
    /// HandleAuthenticated runs.
    /// </summary>
    public void SetGameCenterInitCallBack(GameCenterSign cb)
        {
        InitCallback = cb;
        if (GameCenterState)
            {
            cb(GameCenterState);
            InitCallback = null;
            }
        }
    //游戏中心信息（玩家名字，id，等级）更新回调
    void HandleAuthenticated(bool success)
        {
        GameCenterState = success;
        Debug.Log("*** HandleAuthenticated: success = " + success);

        if (success)
            {

            // 玩家的个人资料信息
            userInfo = "Username: " + Social.localUser.userName +
            "\nUser ID: " + Social.localUser.id +
            "\nIsUnderage: " + Social.localUser.underage;

            Debug.Log("gamecenter初始化成功");
            Debug.Log(userInfo);
            if (InitCallback != null)
                {
                InitCallback(true);
                InitCallback = null;
                }
            // The leaderboard is assigned to the field before loading, because
            // HandleLeaderboardLoaded reads the field, not a parameter.
            leaderboard = Social.CreateLeaderboard();
            leaderboard.id = LeaderboardId;
            leaderboard.LoadScores(HandleLeaderboardLoaded);

               }
        else
            {
            // On failure, the callback is called with false but stays stored.
            if (InitCallback != null)
                {
                InitCallback(false);
                }
            Debug.Log("gamecenter初始化失败");
            }

        }
    //将最佳分数加载到本地
    public void HandleLeaderboardLoaded(bool loaded)
        {
        // A failed load leaves the previous cached values, which are 0 before any load succeeds.
        if (loaded)
            {
            rank = leaderboard.localUserScore.rank;
            localScore = leaderboard.localUserScore.value;
            // The first entry of the loaded scores, if any, is taken as the leaderboard's top score.
            if (leaderboard.scores.Length > 0)
                {
                maxScore = leaderboard.scores[0].value;
                }
            }
        }



    #region 游戏成就

    // 显示成就Ui界面
    public void ShowAchievementsUI()
        {
        if (Social.localUser.authenticated)
            {
            Social.ShowAchievementsUI();
            }
        }


    #endregion


    #region 排行榜

    //显示排行ui界面
    public void ShowLeaderboardUI()
        {
        if (Social.localUser.authenticated)
            {
            Social.ShowLeaderboardUI();
            }
        }

    // 向中心上传分数
    public void ReportScore(int Score, UploadLeaderboard UploadCallback)
        {
        // The callback is stored before the check and is invoked without a null check on both
        // paths, so callers must pass one.
        uploadScoreCallback = UploadCallback;
        if (Social.localUser.authenticated)
            {
            Social.ReportScore(Score, LeaderboardId, HandleScoreReported);
            }
        else
            {
          
            uploadScoreCallback(false);
            }
        }

    // 上传分数回调方法
    void HandleScoreReported(bool success)
        {
        Debug.Log("*** HandleScoreReported: success = " + success);
        if (success)
            {
        
            // The caller hears of success first. A fresh leaderboard is then loaded so Rank,
            // LocalScore and MaxScore reflect the new score.
            uploadScoreCallback(true);
            //上传分数成功刷新排行榜;
            leaderboard = Social.CreateLeaderboard();
            leaderboard.id = LeaderboardId;
            leaderboard.LoadScores(HandleLeaderboardLoaded);

                }
        else
            {
        
            uploadScoreCallback(false);
            }
        }

    #endregion


    #region Achievements

    // 报告成就进度
    public void ReportProgress(int number, string id)
        {
        // Progress is sent only for an authenticated user. Otherwise the call does nothing and no
        // callback runs.
        if (Social.localUser.authenticated)
            {
            Social.ReportProgress(id, number, HandleProgressReported);
            }
        }

    // 成就进度回调方法
    void HandleProgressReported(bool success)
        {
        Debug.Log("*** HandleProgressReported: success = " + success);
        // ReportProgress takes no callback, so there may be no one to tell.
        if (upLoadEventCallBack == null)
            {
            return;
            }
        if (success)
            {
            upLoadEventCallBack(true);
            }
        else
            {         
            upLoadEventCallBack(false);
            }
        }
    #endregion


    #region Util

    // USELESS: 加载好友回调方法
    void HandleFriendsLoaded(bool success)
        {
        Debug.Log("*** HandleFriendsLoaded: success = " + success);
        // Logs each friend of the local user.
        foreach (IUserProfile friend in Social.localUser.friends)
            {
            Debug.Log("* friend = " + friend.ToString());
            }
        }

    // USELESS: 加载成就的完成回调方法
    void HandleAchievementsLoaded(IAchievement[] achievements)
        {
        Debug.Log("* HandleAchievementsLoaded");
        // Logs each loaded achievement.
        foreach (IAchievement achievement in achievements)
            {
            Debug.Log("* achievement = " + achievement.ToString());
            }
        }

    // USELESS: 加载成就描述的完成回调方法
    void HandleAchievementDescriptionsLoaded(IAchievementDescription[] achievementDescriptions)
        {
        Debug.Log("*** HandleAchievementDescriptionsLoaded");
        foreach (IAchievementDescription achievementDescription in achievementDescriptions)
            {
            Debug.Log("* achievementDescription = " + achievementDescription.ToString());
            }
        }
    #endregion
    }
