/*
 * Checks the rules of GameSave, StateMachine.ChangeState and EntityManager by driving them and
 * asserting their results. The GameSave facts share the GameSave.Instance singleton, the
 * PlayerPrefs store and static tuning. They put back the callbacks, culture and PlayerTime they
 * change in finally blocks. The state-machine facts use small nested doubles: Step counts its
 * enter, exit and update calls, and Machine starts a machine on a given state. The entity fact
 * pools Counter entities, which count their Init calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using StateMachines;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on: GameSave, StateMachine.ChangeState, EntityManager.</summary>
[Collection("Engine")]
public class RulesTests : EngineTest
{
    [Fact]
    public void CurrentScore_RaisesTheBestScore_AndFiresItsEvents()
    {
        GameSave save = GameSave.Instance;
        // The best score is set first so the trace is fixed whatever other facts stored: 150 beats
        // 120 and fires BestScoreShow once, while the later 100s leave 150 and fire nothing more.
        save.BestScore = 120;
        var shown = new List<int>();
        int best = 0;
        // shown.Add records every value passed to CurrentScoreShow, so a repeated value shows up
        // as a second entry.
        save.CurrentScoreShow = shown.Add;
        save.BestScoreShow = () => best++;
        try
        {
            save.CurrentScore = 150;
            Assert.Equal((150, 1), (save.BestScore, best));
            save.CurrentScore = 100; // lower: the best stays
            save.CurrentScore = 100; // unchanged: shown again all the same
            Assert.Equal((150, 1), (save.BestScore, best));
            Assert.Equal(new[] { 150, 100, 100 }, shown);
            Assert.Equal(100, PlayerPrefs.GetInt("CurrentScore"));
        }
        finally
        {
            // Clearing the callbacks stops later facts from writing into this fact's lists through
            // the shared singleton.
            save.CurrentScoreShow = null;
            save.BestScoreShow = null;
        }
    }

    [Fact]
    public void CheckCount_CountsDaysInARow_WrapsPastFive_AndLosesMissedDays()
    {
        GameSave save = GameSave.Instance;
        // Stores a raw count and a last-check date daysAgo before today, then reads CheckCount,
        // which the expected values show both adjusts and restamps.
        int Check(int stored, int daysAgo)
        {
            PlayerPrefs.SetInt("CheckCount", stored);
            save.LastCheckTime = DateTime.Today.AddDays(-daysAgo);
            return save.CheckCount;
        }
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Set before any read, so every date below is stored and parsed under this culture, and
        // reset in finally.
        CultureInfo.CurrentCulture = new CultureInfo("zh-CN"); // dates as a Chinese device writes them
        try
        {
            Assert.Equal(0, save.CheckCount); // nothing stored
            Assert.Equal(3, Check(2, 1));     // checked yesterday: one more
            Assert.Equal(3, save.CheckCount); // read again today: stamped, so the same
            Assert.Equal(DateTime.Today, save.LastCheckTime);
            Assert.Equal(4, Check(4, 0));     // already checked today
            Assert.Equal(0, Check(5, 1));     // past five wraps to 0
            Assert.Equal(1, Check(3, 3));     // a gap of 3 days loses 2
            Assert.Equal(0, Check(1, 4));     // never below 0
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void SavedRun_StartsAtLevelOne_WithThePlayerTime()
    {
        GameSave save = GameSave.Instance;
        // PlayerTime is static and shared, so its value is kept here and restored in finally even
        // when an assertion fails.
        float playerTime = GameDefine.PlayerTime;
        try
        {
            Assert.Equal(1, save.Save_LV);
            Assert.Equal(playerTime, save.Save_Time);
            // With nothing stored, Save_Time follows whatever PlayerTime is at the time of each
            // read.
            GameDefine.PlayerTime = 60; // the remote tuning moves the default
            Assert.Equal(60f, save.Save_Time);
            save.Save_LV = 4;
            save.Save_Time = 12.5f;
            // Restoring the default before the read shows that stored values no longer depend on
            // PlayerTime.
            GameDefine.PlayerTime = playerTime;
            Assert.Equal((4, 12.5f), (save.Save_LV, save.Save_Time));
        }
        finally
        {
            GameDefine.PlayerTime = playerTime;
        }
    }

    [Fact]
    public void CarColours_AreKeptPerCar_AsJson()
    {
        GameSave save = GameSave.Instance;
        // Car 3 has no stored skin yet, so both indices read as 0.
        Assert.Equal((0, 0), (save.GetBodyColor(3), save.GetRoofColor(3)));
        save.SetColorSkin(3, 2, 5);
        Assert.Equal((2, 5), (save.GetBodyColor(3), save.GetRoofColor(3)));
        Assert.Equal((0, 0), (save.GetBodyColor(4), save.GetRoofColor(4)));
        // The key is the car index followed by "CarSkin", and it holds both indices as one JSON
        // object.
        Assert.Equal("{\"BodyColorIndex\":2,\"RoofColorIndex\":5}", PlayerPrefs.GetString("3CarSkin"));
    }

    [Fact]
    public void Switches_StartOn_SaveTheirText_AndAnnounceEverySet()
    {
        GameSave save = GameSave.Instance;
        var heard = new List<bool>();
        // One list hears all three switches, so its order is the order of the sets below.
        save.OnVoiceChange = save.OnMusicChange = save.OnShockChange = heard.Add;
        try
        {
            Assert.True(save.GameVoice && save.GameMusic && save.GameShock);
            save.GameVoice = false;
            // A second identical set still fires the event, giving four entries in all.
            save.GameVoice = false;
            save.GameMusic = false;
            save.GameShock = true;
            Assert.Equal(new[] { false, false, false, true }, heard);
            Assert.Equal((false, false, true), (save.GameVoice, save.GameMusic, save.GameShock));
            Assert.Equal("False", PlayerPrefs.GetString("GameVoice"));
            // GameShock already read as true, so setting it to true fires the event but stores
            // nothing.
            Assert.False(PlayerPrefs.HasKey("GameShock")); // unchanged: nothing written
            PlayerPrefs.SetString("GameMusic", "off");
            // An unparseable stored string makes the getter throw rather than fall back to its
            // default.
            Assert.Throws<FormatException>(() => save.GameMusic);
        }
        finally
        {
            save.OnVoiceChange = save.OnMusicChange = save.OnShockChange = null;
        }
    }

    /// <summary>
    /// NextState returns Next, and Last records the previous state passed to the two-argument
    /// EnterState.
    /// </summary>
    class Step : IState
    {
        public IState Next, Last;
        public int Entered, Exited, Updated;
        public void EnterState(StateMachine machine) { Entered++; }
        public void EnterState(IState last, StateMachine machine) { Last = last; Entered++; }
        public void ExitState() { Exited++; }
        public IState NextState { get { return Next; } }
        public void UpdateState(float deltaTime) { Updated++; }
    }

    class Machine : StateMachine
    {
        public Machine(IState start) { StartStateMachine(start); }
    }

    [Fact]
    public void ChangeState_MovesOnlyFromTheCurrentState_ToTheNextItNames()
    {
        Step a = new Step(), b = new Step();
        var machine = new Machine(a);
        // ChangeState moves only when given the current state, and then only to that state's
        // NextState.
        Assert.False(machine.ChangeState(b));    // not the current state
        Assert.False(machine.ChangeState(null));
        Assert.False(machine.ChangeState(a));    // no next state: stays
        a.Next = b;
        Assert.True(machine.ChangeState(a));
        Assert.False(machine.ChangeState(a));    // a late call from the old state
        machine.Update(0.02f);
        // After one Update, a shows its start entry and one exit and was never updated, while b
        // was entered once and updated once.
        Assert.Equal((1, 1, 0), (a.Entered, a.Exited, a.Updated));
        Assert.Equal((1, 0, 1), (b.Entered, b.Exited, b.Updated));
        Assert.Same(a, b.Last);
    }

    class Counter : AEntity
    {
        public int Inits;
        /// <summary>
        /// Counts each Init, which the manager runs on every Creat, reuse included.
        /// </summary>
        internal override void Init() { Inits++; }
    }

    [Fact]
    public void EntityManager_ReusesPooledEntities_NamesThemByIndex_AndInitsOnReuse()
    {
        GameObject parent = Root("Parent");
        parent.SetActive(true);
        var manager = new EntityManager(Root("Template", typeof(Counter)).GetComponent<Counter>());
        var first = (Counter)manager.Creat(parent.transform, new Vector3(1, 0, 2), Vector3.zero);
        var second = (Counter)manager.Creat(parent.transform);
        // Names follow the position in the manager's active list: the first is "0" and the second
        // is "1".
        Assert.Equal(("0", "1"), (first.name, second.name));
        Assert.True(first.gameObject.activeInHierarchy);
        Assert.Equal(1, first.Inits);
        Assert.Same(parent.transform, first.transform.parent);
        Assert.Equal(new Vector3(1, 0, 2), first.transform.localPosition);

        first.DestroyEntity();
        Assert.False(first.gameObject.activeInHierarchy);
        // DestroyEntity deactivates and detaches the object instead of destroying it, so the next
        // Creat can reuse it.
        Assert.Null(first.transform.parent);
        var again = (Counter)manager.Creat(parent.transform);
        Assert.Same(first, again);
        Assert.Equal("1", again.name); // the second is index 0 now
        // Init ran again on reuse, giving 2.
        Assert.Equal(2, again.Inits);
        Assert.True(again.gameObject.activeInHierarchy);
    }
}
