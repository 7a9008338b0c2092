/*
 * Exercises the game's library classes one job at a time: progress tasks, car and colour unlocks,
 * car colour schemes, debug commands, map cutting, scroll snapping, car driving, localization,
 * object pools, time scale, billboards, sign-in, state machine endings, Android helpers and mesh
 * merge folders. Each fact builds its objects with the EngineTest helpers (Root, Set, Call, Log,
 * Command, PlayerLoop, Lang) and reads results through public members or reflection. State shared
 * between facts lives in GameSave.Instance, PlayerPrefs and static fields on AndroidSDK, so facts
 * that change those statics put them back in finally blocks. The Engine collection keeps xUnit
 * from running these in parallel with the other tests of that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using AssemblyCSharp;
using StateMachines.Game;
using StateMachines.Game.GameRound;
using StateMachines.Lobby;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The library jobs L1 to L15 and the rules they rest on.</summary>
[Collection("Engine")]
public class LibraryTests : EngineTest
{
    /// <summary>
    /// The best progress ratio any task has reported so far; the checks below show it is count over
    /// target, read as at most 1, and that a lower ratio leaves it unchanged.
    /// </summary>
    static float Best { get { return GameSave.Instance.TaskBest; } }

    [Fact]
    public void L1_Tasks_CountProgress_ReportFinished_SpeakTheLanguage_AndRaiseTaskBest()
    {
        var money = new MoneyTask();
        // Each task takes two display texts and a target count; one diamond against a target of 4
        // reports 1 / 4 = 0.25.
        money.SetTask("钻石", "Diamonds", 4);
        money.OnGetADiamond();
        Assert.Equal(0.25f, Best);
        var combo = new ComboTask();
        combo.SetTask("连击", "Combo", 4);
        combo.currentCount = 3;
        // With the count set to 3 of 4 the combo reports 0.75, yet the checks below show it is not
        // finished until its count itself is 4.
        combo.OnComboOnce();
        Assert.Equal(0.75f, Best);
        money.ClearZero();
        money.OnGetADiamond(); // 1 of 4 again: a lower ratio keeps the best
        // ClearZero restarted the count, so this diamond makes it 1 again, and 1 / 4 = 0.25 stays
        // under the best of 0.75.
        Assert.Equal((1f, 0.75f), (money.currentCount, Best));
        Assert.False(combo.IsFinished());
        combo.currentCount = 4;
        Assert.True(combo.IsFinished());

        var active = new ActiveTask();
        active.SetTask("在线", "Online", 60);
        // Active time adds up across calls: 50 is short of 60, and 50 + 20 = 70 finishes it.
        active.OnActiveTime(50);
        Assert.False(active.IsFinished());
        active.OnActiveTime(20);
        Assert.True(active.IsFinished());
        Assert.Equal(1f, Best); // 70 of 60, read as at most 1

        // Under the default locale a task shows its second text; once Lang names a Chinese locale
        // it shows its first.
        Assert.Equal("Diamonds", money.GetText());
        Lang = "zh_CN.UTF-8";
        Assert.Equal(("在线", "连击"), (active.GetText(), combo.GetText()));
    }

    [Fact]
    public void ActiveForNoUseItemTask_StopsCountingAtTheFirstItem_UntilTheRoundStartsAgain()
    {
        var task = new ActiveForNoUseItemTask();
        // Target 100: the first 30 count, the item stops the counting so the 50 after it are lost,
        // giving 30 / 100 = 0.3.
        task.SetTask("", "", 100);
        task.OnActiveTime(30);
        task.OnGetAItem();
        task.OnActiveTime(50);
        Assert.Equal((30f, 0.3f), (task.currentCount, Best));
        task.ClearZero();
        task.OnActiveTime(10); // a new round counts again
        Assert.Equal(10f, task.currentCount);
    }

    [Fact]
    public void WealthTask_CountsTheUnlockedCarsOfTheCarTable()
    {
        var wealth = new WealthTask();
        // The count is taken from the car table as soon as the target is set: one unlocked car
        // against 2 is 0.5, and against 1 it is finished with the best at 1.
        wealth.SetTask("", "", 2);
        Assert.False(wealth.IsFinished()); // only the free car 0
        Assert.Equal((1f, 0.5f), (wealth.currentCount, Best));
        wealth.SetTask("", "", 1);
        Assert.True(wealth.IsFinished());
        Assert.Equal(1f, Best);
    }

    [Fact]
    public void L2_CarAndColourUnlocks_ParseTheirCondition_AndKeepTheirCountsInPlayerPrefs()
    {
        // The condition reads type|target|gold: GoldCount, a target of 2 and a price of 300, for
        // car id 7.
        var car = new ACar("GoldCount|2|300", 7);
        int heard = 0;
        car.OnUnlockOnce = () => heard++;
        Assert.Equal((UnlockType.GoldCount, 2, 300), (car.GetUnlockType, car.targetCount, car.goldCount));
        // Each UnlockingOnce adds one and fires OnUnlockOnce; the second reaches the target of 2,
        // and the count is written to PlayerPrefs under Unlock plus the car id, so a new object
        // with id 7 starts from it.
        car.UnlockingOnce();
        Assert.False(car.IsGet());
        car.UnlockingOnce();
        Assert.True(car.IsGet());
        Assert.Equal((2, 2), (heard, PlayerPrefs.GetInt("Unlock7")));
        Assert.True(new ACar("GoldCount|2|300", 7).IsGet()); // read back
        Assert.True(new ACar("None|5", 8).IsGet());          // free from the start

        // A colour takes car id, colour index and condition; the condition's third field becomes
        // its diamond price, and its count is kept under Unlock, car id, a colon and the index, so
        // colour 3 of car 7 starts at 0.
        var colour = new AColor(7, 2, "GoldCount|1|50");
        Assert.Equal(50, colour.UnlockDiamond);
        Assert.False(colour.IsGet());
        colour.UnlockingOnce();
        Assert.True(colour.IsGet());
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock7:2"));
        Assert.False(new AColor(7, 3, "GoldCount|1|50").IsGet()); // each colour its own count

        // A type name that UnlockType lacks throws ArgumentException, for cars and colours alike.
        Assert.Throws<ArgumentException>(() => new ACar("Free|1", 9));
        Assert.Throws<ArgumentException>(() => new AColor(9, 0, "Free|1"));

        PropertyManager cars = PropertyManager.Instance; // loaded from Text/CarSkinsFile
        // In that table car 0 and its body and roof colour 0 are free, while body colour 1 costs
        // 100 diamonds and one unlock gets it, stored as Unlock0:1; car 1 is not in the table, so
        // a lookup by its id throws KeyNotFoundException.
        Assert.True(cars.IsGetThisCar(0) && cars.IsGetBodyColor(0, 0) && cars.IsGetRoofColor(0, 0));
        Assert.Equal(100, cars.GetBodyColorInfo(0, 1).UnlockDiamond);
        Assert.False(cars.IsGetBodyColor(0, 1));
        cars.UnlockBodyColorOnce(0, 1);
        Assert.True(cars.IsGetBodyColor(0, 1));
        Assert.Equal(1, PlayerPrefs.GetInt("Unlock0:1"));
        Assert.Throws<KeyNotFoundException>(() => cars.IsGetThisCar(1));
    }

    [Fact]
    public void L3_CarSchemes_ParseTheirLists_AndSkinManagerAnswersPerCar()
    {
        // Each list is pairs split on '|', each pair key_value split on '_', read into a
        // dictionary; keys may be negative.
        var scheme = new ACarScheme("0_3|1_4|-1_9", "0_1");
        Assert.Equal(new Dictionary<int, int> { { 0, 3 }, { 1, 4 }, { -1, 9 } }, scheme.bodyColorDict);
        Assert.Throws<ArgumentException>(() => new ACarScheme("0_3|0_4", "0_1")); // a repeated key
        // A repeated key throws ArgumentException in either list, here key 2 in the roof list.
        Assert.Throws<ArgumentException>(() => new ACarScheme("0_3", "2_1|2_2"));

        // SkinManager answers per car id from the same skins table; an id the table lacks throws
        // KeyNotFoundException.
        Assert.Equal(new Dictionary<int, int> { { 0, 0 }, { 1, 1 } }, SkinManager.Instance.GetBodyColorIdForId(0)); // from Text/CarSkinsFile
        Assert.Equal(new Dictionary<int, int> { { 0, 0 } }, SkinManager.Instance.GetRoofColorIdForId(0));
        Assert.Throws<KeyNotFoundException>(() => SkinManager.Instance.GetBodyColorIdForId(1));
    }

    [Fact]
    public void L4_DebugCommands_FoldCase_AndReportUnknownOnes()
    {
        var commands = new DebugCmdMgr();
        string[] got = null;
        // Names match without regard to case: the callback registered as Echo answers eCHo, and
        // its arguments arrive lower-cased.
        commands.RegisterCommandCallback("Echo", args => got = args);
        List<string> log = Log(() =>
        {
            // Each input is echoed to the log as typed; HELP then writes the showCollid line with
            // its description, and an unknown name writes the Unknown Command line.
            commands.EvalInputString("HELP");
            commands.EvalInputString("eCHo One TWO");
            commands.EvalInputString("fly");
        });
        Assert.Equal(new[] { "one", "two" }, got);
        Assert.Equal(new[] { "HELP", "showCollid: 显示碰撞", "eCHo One TWO", "***Unknown Command***" }, log);
        // help is already registered by the manager, so registering it again in any case throws
        // ArgumentException.
        Assert.Throws<ArgumentException>(() => commands.RegisterCommandCallback("help", args => { }));
    }

    /// <summary>A CutMap of 120 x 120 under a world root, with children at the given places, cut.</summary>
    Transform[] Cut(int count, out Transform world, params Vector3[] at)
    {
        // Children are placed by world position before being parented, since assigning
        // transform.parent keeps world position; DoCut then moves each by where it lies.
        world = Root("World").transform;
        var map = new GameObject("Map", typeof(CutMap));
        map.transform.parent = world;
        map.GetComponent<CutMap>().count = count;
        Transform[] children = at.Select(p =>
        {
            var child = new GameObject("Item").transform;
            child.position = p;
            child.parent = map.transform;
            return child;
        }).ToArray();
        map.GetComponent<CutMap>().DoCut();
        return children;
    }

    [Fact]
    public void L5_CutMap_MakesACentredGrid_AndMovesEachChildIntoItsTile()
    {
        // Count 3 cuts the 120 map into 3 x 3 tiles of 40 centred on the origin, named Map:x , z
        // with x and z from -1 to 1; with the map itself that makes 1 + 9 children of the world.
        Transform[] odd = Cut(3, out Transform world, new Vector3(-40, 0, -40), new Vector3(35, 0, 10), new Vector3(100, 0, 0), new Vector3(0, 0, 59));
        Assert.Equal(1 + 9, world.childCount);
        Assert.Equal(new Vector3(40, 0, -40), world.Find("Map:1 , -1").localPosition);
        // (-40, -40) lands in tile -1, -1; (35, 10) in 1, 0, being within 20 of 40 and of 0; (100,
        // 0) is past the edge at 60 and stays under Map; (0, 59) is in 0, 1, whose tile spans 20
        // to 60.
        Assert.Equal(new[] { "Map:-1 , -1", "Map:1 , 0", "Map", "Map:0 , 1" }, odd.Select(c => c.parent.name));
        // Moving a child into its tile keeps its world position.
        Assert.Equal(new Vector3(35, 0, 10), odd[1].position);

        // Count 2 makes 2 x 2 tiles of 60 centred at -30 and 30, indexed -1 and 0, so (10, -50)
        // goes to tile 0, -1.
        Transform[] even = Cut(2, out world, new Vector3(10, 0, -50));
        Assert.Equal(1 + 4, world.childCount);
        Assert.Equal(new Vector3(-30, 0, -30), world.Find("Map:-1 , -1").localPosition);
        Assert.Equal(new Vector3(30, 0, 30), world.Find("Map:0 , 0").localPosition);
        Assert.Equal("Map:0 , -1", even[0].parent.name);
    }

    static RectTransform UI(string name, Transform parent)
    {
        // SetParent with false keeps the local values, so the new rect starts at its parent's
        // origin.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return (RectTransform)go.transform;
    }

    [Fact]
    public void L6_CenterOnChild_JumpsToAnIndex_AndSnapsToTheNearestChildAfterADrag()
    {
        GameObject view = Root("Scroll", typeof(RectTransform), typeof(ScrollRect), typeof(CenterOnChild));
        ScrollRect scroll = view.GetComponent<ScrollRect>();
        scroll.viewport = UI("Viewport", view.transform);
        scroll.content = UI("Content", scroll.viewport);
        // Items sit 200 apart at x 0, 200, 400 and 600, so centring item i puts the content at
        // -200 * i.
        for (int i = 0; i < 4; i++) UI("Item" + i, scroll.content).localPosition = new Vector3(200 * i, 0, 0);
        var center = view.GetComponent<CenterOnChild>();
        // A high correction speed so each snap of 70 completes within the 0.2 seconds run after
        // the drag.
        Set(center, "correctSpeed", 1000f);
        var ended = new List<int>();
        center.onDragEnd = ended.Add;
        view.SetActive(true);
        Assert.Equal(0, Count(Log(PlayerLoop.Frame), "exception")); // no jump asked for yet
        center.JumpToIndex(2);
        PlayerLoop.Frame();
        Assert.Equal(-400f, scroll.content.localPosition.x); // item 2 under the centre

        foreach (float x in new[] { -130f, -530f })
        {
            // While dragging, the content stays where the drag put it; after OnEndDrag it snaps to
            // the nearest item and reports that index.
            center.OnDrag(null);
            scroll.content.localPosition = new Vector3(x, 0, 0);
            PlayerLoop.Frame();
            Assert.Equal(x, scroll.content.localPosition.x); // the drag holds it
            center.OnEndDrag(null);
            // At -130 the centre is at 130, 70 from item 1 and 130 from item 0, so it snaps to
            // -200; at -530 the centre is at 530, nearer item 3 at 600, so it ends at -600.
            PlayerLoop.Frames(0.2f);
        }
        Assert.Equal(new[] { 1, 3 }, ended);
        Assert.Equal(-600f, scroll.content.localPosition.x);

        // A jump after the snaps still moves the content, here back to item 1.
        center.JumpToIndex(1);
        PlayerLoop.Frame();
        Assert.Equal(-200f, scroll.content.localPosition.x);
    }

    [Fact]
    public void L7_CarMovement_AcceleratesToItsMaximum_BrakesBackFromIt_AndTurnsOnlyWhileMoving()
    {
        // AutoContrrol and ScreenClick are the two controllers swapped in below; the object is
        // inactive until its fields are set.
        GameObject go = Root("Car", typeof(CarMovement), typeof(AutoContrrol), typeof(ScreenClick));
        go.transform.position = new Vector3(0, 50, 0); // clear of the ground
        var car = go.GetComponent<CarMovement>();
        Rigidbody body = car.Rigidbody;
        car.maxVelocity = new AMovement.Direction(10, 10, 10, 10, 10, 10); // every axis positive, as the class asks
        // Acceleration of 20 is given only on the last two components, while braking of 20 is
        // given on all six.
        car.accelerate = new AMovement.Direction(0, 0, 0, 0, 20, 20);
        car.decelerate = new AMovement.Direction(20, 20, 20, 20, 20, 20);
        car.maxTurnAngularVelocity = new AMovement.Direction(0, 0, 3, 3, 0, 0);
        car.controller = go.GetComponent<AutoContrrol>();
        go.SetActive(true);
        PlayerLoop.Frames(0.5f);
        float early = body.velocity.z;
        PlayerLoop.Frames(3);
        Assert.InRange(early, 3f, 9f);
        // Under AutoContrrol the forward speed climbs toward the maximum of 10 and stays at or
        // under it.
        Assert.InRange(body.velocity.z, 9.5f, 10f);
        Assert.Equal(Vector3.zero, body.angularVelocity); // no steering
        // At 15, five over the maximum, braking of 20 brings the speed back to 10 within the one
        // second run.
        body.velocity = new Vector3(0, 0, 15);
        PlayerLoop.Frames(1);
        Assert.InRange(body.velocity.z, 9.5f, 10.5f); // braked back to its maximum
        // With no controller there is no throttle, and braking of 20 takes the speed of 10 to
        // about 0 within the 2 seconds.
        car.controller = null;
        PlayerLoop.Frames(2);
        Assert.InRange(body.velocity.z, -0.25f, 0.25f); // no throttle: braked to a stop

        car.controller = go.GetComponent<ScreenClick>();
        Command("press 900 900"); // held on the right half: turn right
        body.velocity = Vector3.zero;
        // The turn scales with forward speed: at 8.3333 it is the full 3 of the turn maximum, and
        // at -4.1667, half that speed backwards, it is -1.5.
        Assert.Equal(0f, car.GetTurnAccelerate().y); // standing: no turn
        body.velocity = go.transform.forward * 8.3333333f;
        Assert.Equal(3f, car.GetTurnAccelerate().y, 3);
        body.velocity = go.transform.forward * -4.1666667f;
        Assert.Equal(-1.5f, car.GetTurnAccelerate().y, 3); // reversing turns the other way
        body.velocity = go.transform.forward * 5;
        // Moving forward at 5 with the press held, the car gains positive yaw and its forward
        // swings toward +x.
        PlayerLoop.Frames(0.2f);
        Assert.True(body.angularVelocity.y > 0 && go.transform.forward.x > 0, "turned to " + go.transform.forward);
        Command("release");
        // Releasing the press drops the turn to 0.
        Assert.Equal(0f, car.GetTurnAccelerate().y);
    }

    [Fact]
    public void L8_Localization_ShowsTheChildOfTheSystemLanguage_ElseTheFallback()
    {
        // The component shows the child whose config matches the system language and hides the
        // others; with no match only the child no config names is shown.
        GameObject title = Root("Title", typeof(Localization));
        GameObject Child(string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(title.transform, false);
            return child;
        }
        GameObject cn = Child("CN"), tw = Child("TW"), other = Child("Other");
        Set(title.GetComponent<Localization>(), "configs", new[]
        {
            new Localization.Config { language = SystemLanguage.ChineseSimplified, activeGameObject = cn },
            new Localization.Config { language = SystemLanguage.ChineseTraditional, activeGameObject = tw },
        });
        title.SetActive(true); // English: no config, so the unlisted child
        Assert.Equal((false, false, true), (cn.activeInHierarchy, tw.activeInHierarchy, other.activeInHierarchy));
        Lang = "zh_CN.UTF-8";
        // Deactivating and activating again makes it read the language once more, now Chinese
        // Simplified from the locale.
        title.SetActive(false);
        title.SetActive(true);
        Assert.Equal((true, false, false), (cn.activeInHierarchy, tw.activeInHierarchy, other.activeInHierarchy));
    }

    [Fact]
    public void L9_Pools_ReuseReturnedObjects_InsteadOfMakingNewOnes()
    {
        GameObject parent = Root("Parent");
        parent.SetActive(true);
        // The pool copies the given template; Creat puts the copy under the parent and activates
        // it.
        var objects = new GameObjectManager(Root("Template"));
        GameObject a = objects.Creat(parent.transform), b = objects.Creat(parent.transform);
        Assert.NotSame(a, b);
        Assert.True(a.activeInHierarchy);
        Assert.Same(parent.transform, a.transform.parent);
        // Destory deactivates and pools the object; a second Destory of the same object adds
        // nothing, so after a is reused the next Creat makes a new one.
        objects.Destory(a);
        objects.Destory(a); // twice: pooled once
        Assert.False(a.activeInHierarchy);
        Assert.Same(a, objects.Creat(parent.transform));
        Assert.NotSame(a, objects.Creat(parent.transform));
        objects.Destory(b);
        UnityEngine.Object.Destroy(b); // destroyed while pooled: not handed out again
        // Creat with no parent still hands out an active object, a new one here since b was
        // destroyed.
        GameObject c = objects.Creat();
        Assert.True(c != null && c != b && c.activeInHierarchy);
    }

    [Fact]
    public void L10_TimeScale_IsTheProductOfPauseHangUpAndZoom()
    {
        // Time.timeScale is set again on each change: 0 while paused or hung up, else TimeZoom, so
        // zoom 2 gives 2 and 0.5 returns once HangUp clears.
        TimeScale.TimeZoom = 2;
        Assert.Equal(2f, Time.timeScale);
        TimeScale.Pause = true;
        Assert.Equal(0f, Time.timeScale);
        TimeScale.HangUp = true;
        TimeScale.Pause = false;
        TimeScale.TimeZoom = 0.5f;
        Assert.Equal(0f, Time.timeScale); // still hung up
        TimeScale.HangUp = false;
        Assert.Equal(0.5f, Time.timeScale); // the zoom comes back
    }

    [Fact]
    public void L11_Billboards_TurnTheirObjectToFaceAwayFromTheCamera()
    {
        // The camera is the MainCamera, 10 up and 10 back; the label sits 2 above the hole at (4,
        // 2, 6) and the effect at (-3, 1, 2).
        GameObject camera = Root("Camera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 10, -10);
        GameObject hole = Root("Hole", typeof(TextScale));
        hole.transform.position = new Vector3(4, 0, 6);
        Transform label = UI("Name", hole.transform);
        label.localPosition = new Vector3(0, 2, 0);
        Set(hole.GetComponent<TextScale>(), "Text", label.gameObject);
        GameObject effect = Root("Effect", typeof(EffectPosition));
        effect.transform.position = new Vector3(-3, 1, 2);
        foreach (GameObject go in new[] { camera, hole, effect }) go.SetActive(true);
        // After one frame each billboard's forward runs along the line from the camera to it, and
        // its up keeps the camera's side.
        PlayerLoop.Frame();
        foreach (Transform t in new[] { label, effect.transform })
        {
            Vector3 away = (t.position - camera.transform.position).normalized;
            Assert.True(Vector3.Dot(t.forward, away) > 0.999f, t.name + " faces " + t.forward);
            Assert.True(Vector3.Dot(t.up, camera.transform.up) > 0, t.name + " is upside down");
        }
    }

    [Fact]
    public void L12_GameCenter_AsksForSignIn_KeepsItsCallbackForTheAnswer_AndReportsOnlyWhenSignedIn()
    {
        // Clears the private static instance so Instance builds a fresh manager with no earlier
        // sign-in or callback.
        typeof(GameCenterManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GameCenterManager center = GameCenterManager.Instance;
        var signed = new List<bool>();
        center.SetGameCenterInitCallBack(signed.Add); // in the same frame, as ApplicationMain does
        Assert.Empty(signed);
        // The sign-in attempt answers after a short wait with success false and logs it.
        Assert.Contains("*** HandleAuthenticated: success = False", Log(() => Command("wait 0.02")));
        Assert.Equal(new[] { false }, signed); // refused, and kept for a later answer
        Call(center, "HandleAuthenticated", true); // sign-in answers
        // Two true answers reach the kept callback only once, on the first.
        Call(center, "HandleAuthenticated", true);
        Assert.Equal(new[] { false, true }, signed); // once, then dropped
        center.SetGameCenterInitCallBack(signed.Add); // signed in: answered at once
        Assert.Equal(new[] { false, true, true }, signed);

        var reported = new List<bool>();
        // ReportScore answers its callback with false, and neither call writes a report to the
        // log.
        List<string> log = Log(() =>
        {
            center.ReportScore(500, reported.Add);
            center.ReportProgress(3, "first");
        });
        Assert.Equal(new[] { false }, reported); // the stand-in player is never signed in
        Assert.Equal(0, Count(log, "social: report"));
        // Passes as long as the answer runs with no callback left to call.
        Call(center, "HandleProgressReported", true); // the platform answers a progress report: no one to tell
    }

    [Fact]
    public void L13_LobbyGameAndRoundMachines_CallTheirEndCallbackOnce()
    {
        int lobby = 0, game = 0, round = 0;
        // Their constructors enter a first state that needs the scene's screens; only the end is run here.
        var lobbyMachine = (LobbyStateMachine)RuntimeHelpers.GetUninitializedObject(typeof(LobbyStateMachine));
        Set(lobbyMachine, "onStateOver", (GameEvent)(() => lobby++));
        var gameMachine = (GameStateMachine)RuntimeHelpers.GetUninitializedObject(typeof(GameStateMachine));
        gameMachine.onStateOver = () => game++;
        var roundMachine = new GameRoundStateMachine(() => round++);
        for (int i = 0; i < 2; i++)
        {
            // Each end call is made twice; each machine runs its end callback on the first and not
            // on the second.
            lobbyMachine.StateOver();
            gameMachine.StateOver();
            roundMachine.GameOver();
        }
        Assert.Equal((1, 1, 1), (lobby, game, round));
    }

    AndroidSDK Sdk()
    {
        // AndroidSDK is built on an object that also holds ZYTools, and activating it runs their
        // startup.
        GameObject go = Root("AndroidSDK", typeof(ZYTools), typeof(AndroidSDK));
        go.SetActive(true);
        return go.GetComponent<AndroidSDK>();
    }

    [Fact]
    public void L14_AndroidSdkHelpers_CountDown_ShowTime_ReadBackAndLanguage_AndRetryTheBanner()
    {
        AndroidSDK sdk = Sdk();
        // ShowTime formats seconds as mm:ss: 125 is 2 minutes 5 seconds, and 754 is 12 minutes 34
        // seconds.
        sdk.starttime = 125;
        sdk.if_timing = true; // counting, with nothing left: stops at its start time
        sdk.Update_ThreeMinutes();
        Assert.False(sdk.if_timing);
        Assert.Equal("02:05", sdk.ShowTime());
        sdk.if_timing = true;
        for (int i = 0; i < 200; i++)
        {
            PlayerLoop.Frame();
            sdk.Update_ThreeMinutes();
        }
        Assert.Equal("02:02", sdk.ShowTime()); // 4 s, a step a little over each second
        Set(sdk, "timing", 754);
        Assert.Equal("12:34", sdk.ShowTime());

        bool back = false;
        Probe probe = Root("Probe", typeof(Probe)).GetComponent<Probe>();
        // ClickBack is read inside a frame's Update, where key input is seen; it turns true on the
        // frame Escape is pressed.
        probe.OnUpdate = () => back |= sdk.ClickBack();
        probe.gameObject.SetActive(true);
        PlayerLoop.Frame();
        Assert.False(back);
        Command("key Escape");
        Assert.True(back);

        // IsTranslate is false under the default locale and true under a Chinese one.
        Assert.False(sdk.IsTranslate());
        Lang = "zh_CN.UTF-8";
        Assert.True(sdk.IsTranslate());

        string banner = AndroidSDK.BANNER;
        // The banner switch is a static string, put back in finally so later facts see the value
        // they started with.
        AndroidSDK.BANNER = "1";
        try
        {
            List<string> log = Log(() =>
            {
                // Until BannerSuccessShow reports the banner shown, each update asks for it again;
                // the update after that asks nothing, so two asks in all.
                sdk.Update_BannerIsShow();
                sdk.Update_BannerIsShow(); // not shown yet: asked again
                sdk.BannerSuccessShow("1");
                sdk.Update_BannerIsShow();
            });
            Assert.Equal(2, Count(log, "ShowBannerAd"));
        }
        finally
        {
            AndroidSDK.BANNER = banner;
        }
    }

    [Fact]
    public void AndroidSdk_RatePrompt_WaitsForTheInterval_AllowsRateNumberASession_AndStopsOnceRated()
    {
        AndroidSDK sdk = Sdk();
        // Counts the rate dialogs written to the log while the given calls run.
        int Dialogs(Action rate) { return Count(Log(rate), "rate dialog"); }
        Assert.Equal(0, Dialogs(() => sdk.Rate(null, false))); // first started just now
        PlayerPrefs.SetString("FirstStartTime", DateTime.Now.AddMinutes(-130).ToString()); // 2 h 10 min: past the 30 min
        // Past the wait, only three of four unrequested calls open a dialog, the allowance for one
        // session.
        Assert.Equal(3, Dialogs(() => { for (int i = 0; i < 4; i++) sdk.Rate(null, false); }));
        var rated = new List<bool>();
        Assert.Equal(1, Dialogs(() => sdk.Rate(rated.Add, true))); // asked for: no limits
        PlayerLoop.Frames(0.1f); // the player rates
        Assert.Equal(new[] { true }, rated);
        AndroidSDK next = Sdk(); // a new session keeps the rating
        // Once rated, unrequested calls open no dialog, even from a new AndroidSDK.
        Assert.Equal(0, Dialogs(() => next.Rate(null, false)));
    }

    [Fact]
    public void AndroidSdk_AdsNotShown_AnswerTheirOwnCallerAtOnce()
    {
        AndroidSDK sdk = Sdk();
        string interstitial = AndroidSDK.INTERSTITIAL, video = AndroidSDK.VIDEO;
        var answers = new List<string>();
        try
        {
            AndroidSDK.INTERSTITIAL = "0"; // switched off
            sdk.CAll_ShowInterstitialAd(shown => answers.Add("interstitial " + shown));
            AndroidSDK.VIDEO = "1"; // switched on, no video loaded
            sdk.CAll_ShowVideoAd(shown => answers.Add("video " + shown));
            // Both answers come in call order, each false, before any frame runs.
            Assert.Equal(new[] { "interstitial False", "video False" }, answers);
        }
        finally
        {
            AndroidSDK.INTERSTITIAL = interstitial;
            AndroidSDK.VIDEO = video;
        }
    }

    [Fact]
    public void AndroidSdk_JudgeTimeRange_ReadsInclusiveHourSpans_AndFailsOnAMalformedEntry()
    {
        AndroidSDK sdk = Sdk();
        string saved = AndroidSDK.TIME_RANGE;
        // other is twelve hours from the current hour, so it never equals it; at hour 9, for
        // example, it is 21.
        int hour = DateTime.Now.Hour, other = (hour + 12) % 24;
        bool In(string range)
        {
            AndroidSDK.TIME_RANGE = range;
            return sdk.JudgeTimeRange();
        }
        try
        {
            // Spans are from-to hours with both ends counted, joined by '|': 0-24 takes every
            // hour, and h-h takes hour h alone.
            Assert.True(In("0-24"));
            Assert.True(In(other + "-" + other + "|" + hour + "-" + hour));
            Assert.False(In(other + "-" + other));
            // One malformed entry fails the whole range even when a later span matches, whether it
            // lacks a '-' or has a non-number end.
            Assert.False(In(hour + "|" + hour + "-" + hour));
            Assert.False(In("x-" + hour + "|" + hour + "-" + hour));
        }
        finally
        {
            AndroidSDK.TIME_RANGE = saved;
        }
    }

    [Fact]
    public void AndroidSdk_TDOA_GivesTheWholeSpanInThatUnit_InEitherOrder()
    {
        AndroidSDK sdk = Sdk();
        // The span is 1 day, 2 hours, 15 minutes and 30 seconds.
        DateTime start = new DateTime(2024, 5, 1, 8, 0, 0), end = start + new TimeSpan(1, 2, 15, 30);
        int Part(DateTime a, DateTime b, AndroidSDK._time unit) { return (int)Call(sdk, "TDOA", a, b, unit); }
        // Each unit gives the whole span counted in it, fractions dropped: 1 day, 26 hours, 26 *
        // 60 + 15 = 1575 minutes, and 1575 * 60 + 30 = 94530 seconds.
        Assert.Equal(new[] { 1, 26, 1575, 94530 }, Enum.GetValues<AndroidSDK._time>().Select(u => Part(start, end, u)));
        // Swapping start and end gives the same positive count.
        Assert.Equal(1575, Part(end, start, AndroidSDK._time.minutes));
    }

    [Fact]
    public void L15_MeshMerge_MakesItsFoldersWhereTheyAreMissing()
    {
        // A throwaway project under the temp folder holds only Assets/MeshMerge/Mesh, so the merge
        // must make the other three folders.
        string project = Path.Combine(Path.GetTempPath(), "holes-project-" + Guid.NewGuid().ToString("N")), cwd = Directory.GetCurrentDirectory();
        Directory.CreateDirectory(Path.Combine(project, "Assets/MeshMerge/Mesh"));
        Directory.SetCurrentDirectory(project); // the editor runs in the project folder
        try
        {
            Call(Root("Merge", typeof(MeshEditor)).GetComponent<MeshEditor>(), "DoMeshMerge");
        }
        finally
        {
            // The working directory is restored even if the merge throws, since later facts
            // resolve relative paths from it.
            Directory.SetCurrentDirectory(cwd);
        }
        // Ordinal sorting makes the folder order independent of the file system.
        Assert.Equal(new[] { "Material", "Mesh", "Perfab", "Texture" },
            Directory.GetDirectories(Path.Combine(project, "Assets/MeshMerge")).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
    }
}
