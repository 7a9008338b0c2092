/*
 * Plays the game end to end through Run, with one test per program job. Each test feeds Play a
 * semicolon-separated script of commands: wait seconds, click or type on a hierarchy path, key,
 * press, move, release, away and screen. It then checks the text dumps that screen writes, the
 * player log (Log) and PlayerPrefs.txt in the run's DataDir. Strings given to the Run constructor
 * are name=value online parameters that change a run, and Lang and AdClick are set per run. A
 * second Play on the same run starts again from launch over the data the earlier play saved, which
 * is how the tests check what is kept.
 */
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The program jobs P1 to P24, each run from the start as a player runs it.</summary>
public class LobbyJobs
{
    /// <summary>
    /// P1's dumps show the lobby is up by about three seconds, so the start button is clicked after
    /// that wait.
    /// </summary>
    const string Start = "wait 3;click Canvas/UI_GameStart/StartBtn;";

    [Fact]
    public void P1_LaunchShowsTheLoadingScreenThenTheLobby()
    {
        var run = new Run();
        string screen = run.Play("wait 0.5;screen;wait 3;screen");
        // The first dump ends where the lobby's StartText first appears, so loading holds only the
        // loading screen's lines.
        string loading = screen.Substring(0, screen.IndexOf("StartText"));
        Assert.Equal("Walkthrough", Run.Text(loading, "Canvas/UI_GameInit/LoadImage/LoadTitle"));
        Assert.Equal("Swallowing all the things you see", Run.Text(loading, "Canvas/UI_GameInit/LoadImage/LoadText"));
        // Half a second in, the slider must be neither empty nor full; invariant culture reads the
        // dump's decimal point whatever the machine's language.
        float slider = float.Parse(Regex.Match(loading, @"slider Canvas/UI_GameInit/Slider = ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
        Assert.InRange(slider, 0.01f, 0.99f);
        Assert.Equal("Slide the screen to start the game", Run.Text(screen, "Canvas/UI_GameStart/Start/StartText"));

        // The same script under a Chinese locale must give the Chinese texts on both screens.
        var chinese = new Run { Lang = "zh_CN.UTF-8" };
        screen = chinese.Play("wait 0.5;screen;wait 3;screen");
        Assert.Equal("游戏攻略", Run.Text(screen, "Canvas/UI_GameInit/LoadImage/LoadTitle"));
        Assert.Equal("滑动屏幕开始游戏", Run.Text(screen, "Canvas/UI_GameStart/Start/StartText"));
    }

    [Fact]
    public void P2_LobbyBuildsALevelWithAiHolesAndPlaysMusic()
    {
        var run = new Run();
        string screen = run.Play("wait 3;screen;wait 60");
        // With no name saved, the placeholder shows a single space, and gold and best result start
        // at 0.
        Assert.Equal(" ", Run.Text(screen, "Canvas/UI_GameStart/NameInput/Placeholder"));
        Assert.Equal("0", Run.Text(screen, "Canvas/UI_GameStart/ShootUI/Gold/Text"));
        Assert.Equal("0", Run.Text(screen, "Canvas/UI_GameStart/ShootUI/Result/Text"));
        string names = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources/Name/ENName.txt"));
        var ai = Run.Lines(screen, "text Managers/EnemyManager/");
        Assert.True(ai.Count >= 4);
        // A dump line reads like text path: "Name", so the second piece of a split on quotes is
        // the AI's name, which must be one of the comma-separated names in the English name file.
        foreach (string line in ai) Assert.Contains(line.Split('"')[1], names.Split(','));
        Assert.Contains("visible SceneManager/", screen);
        // By the end of the minute at least two clips must have played, and the first two must
        // differ.
        var clips = Regex.Matches(run.Log, "audio: play (.*)");
        Assert.True(clips.Count >= 2);
        Assert.NotEqual(clips[0].Groups[1].Value, clips[1].Groups[1].Value);
    }

    [Fact]
    public void P3_TypedNameIsSavedAndShownOnThePlayer()
    {
        var run = new Run();
        string screen = run.Play("wait 3;type Canvas/UI_GameStart/NameInput Bob;screen");
        Assert.Equal("Bob", Run.Text(screen, "Managers/PlayerManager/0/Canvas/Name"));
        // The second Play launches again with Bob saved: typing nothing leaves the saved name as
        // the placeholder and still on the player.
        screen = run.Play("wait 3;screen;type Canvas/UI_GameStart/NameInput;screen");
        Assert.Equal("Bob", Run.Text(screen, "Canvas/UI_GameStart/NameInput/Placeholder"));
        Assert.Equal("Bob", Run.Text(screen, "Managers/PlayerManager/0/Canvas/Name"));
    }

    [Fact]
    public void P4_StartingAGameShowsTheLevelGoalAndCountdown()
    {
        var run = new Run();
        string screen = run.Play(Start + "wait 2;screen");
        Assert.Equal("Level 1", Run.Text(screen, "Canvas/UI_GamePlay/Tips/Text").Split('\n')[0]);
        Assert.Contains("180s", screen);
        Assert.StartsWith("吞噬30", Run.Text(screen, "Canvas/UI_GamePlay/Goal"));
        // Two seconds into the 180 s countdown, the clock must read 02:5x.
        Assert.StartsWith("02:5", Run.Text(screen, "Canvas/UI_GamePlay/GameInfo/GameTime"));
        // There must be one marker image per AI name line in the same dump.
        Assert.Equal(Run.Lines(screen, "text Managers/EnemyManager/").Count, Run.Lines(screen, "image MarkerCanvas/").Count);
    }

    [Fact]
    public void P21_DebugKeysAddDiamondsAndWipeThePreferences()
    {
        var run = new Run();
        string screen = run.Play("wait 3;type Canvas/UI_GameStart/NameInput Bob;key Space;wait 0.1;screen");
        Assert.Equal("500", Run.Text(screen, "Canvas/UI_GameStart/ShootUI/Gold/Text"));
        // Delete wipes the preferences, so the next launch shows no name and 0 gold again.
        run.Play("wait 1;key Delete;wait 0.1");
        screen = run.Play("wait 3;screen");
        Assert.Equal(" ", Run.Text(screen, "Canvas/UI_GameStart/NameInput/Placeholder"));
        Assert.Equal("0", Run.Text(screen, "Canvas/UI_GameStart/ShootUI/Gold/Text"));
    }
}

public class PlayJobs
{
    /// <summary>
    /// One more second after the click lets the level come up before the script drags.
    /// </summary>
    const string Start = "wait 3;click Canvas/UI_GameStart/StartBtn;wait 1;";

    [Fact]
    public void P5_DraggingSteersThePlayerAndTheCameraFollows()
    {
        var run = new Run();
        string before = run.Play(Start + "screen");
        // Dragging from y 900 to 1200 must move the player past z = 5 and the camera's Flash more
        // than 5 units beyond where it stood before; At gives x, y, z, read here as [0] and [2].
        string up = new Run().Play(Start + "press 540 900;move 540 1200;wait 1;release;wait 0.5;screen");
        Assert.True(Run.At(up, "Managers/PlayerManager/0/Visual")[2] > 5, up);
        Assert.True(Run.At(up, "Main Camera/Flash")[2] > Run.At(before, "Main Camera/Flash")[2] + 5);
        // A 300-pixel drag to the left must move the player below x = -5.
        string left = new Run().Play(Start + "press 540 900;move 240 900;wait 1;release;screen");
        Assert.True(Run.At(left, "Managers/PlayerManager/0/Visual")[0] < -5, left);
        var far = new Run();
        // Holding the upward drag for 4 s must produce the log line checked below.
        far.Play(Start + "press 540 900;move 540 1200;wait 4;release");
        Assert.Contains("向前移动一格", far.Log);
    }

    [Fact]
    public void P6_FoodUnderThePlayerFallsInAndScores()
    {
        var run = new Run();
        // A 20-pixel drag held for 2.7 s must bring the player over food: score 1 with a +1 popup,
        // and the lobby of the next Play shows 1 as the result.
        string screen = run.Play(Start + "press 540 900;move 540 920;wait 2.7;release;wait 0.5;screen");
        Assert.Equal("1", Run.Text(screen, "Canvas/UI_GamePlay/Score"));
        Assert.Equal("+1", Run.Text(screen, "Canvas/UI_GamePlay/AddScore"));
        screen = run.Play("wait 3;screen");
        Assert.Equal("1", Run.Text(screen, "Canvas/UI_GameStart/ShootUI/Result/Text"));
    }

    [Fact]
    public void P8_AiRoamsAndSwallowsTheIdlePlayer()
    {
        var run = new Run();
        string screen = run.Play(Start + "screen;wait 6;screen;wait 25;screen");
        // The regex finds AI 0's marker in each dump; its first two positions must differ, so the
        // AI moved in 6 s, and by about 31 s the idle player has lost and the end screen is up.
        var markers = Regex.Matches(screen, @"image MarkerCanvas/0 at (.*)");
        Assert.NotEqual(markers[0].Groups[1].Value, markers[1].Groups[1].Value);
        Assert.Contains("State_GamePlay 状态切换至 StateMachines.Game.State_GameResult", run.Log);
        Assert.Contains("text Canvas/UI_GameEnd/Title", screen);
    }

    [Fact]
    public void P7_P9_PlayerSwallowsAis_AndEachArrowKeepsToItsOwnAi()
    {
        // These three parameters let the player swallow AIs in this script.
        var run = new Run("PlayerRadius=10", "AIholeMinSize=20", "AIholeMaxSize=30");
        string[] screens = run.Play(Start + "wait 27;screen;press 540 900;move 545 1200;wait 1;screen;move 640 600;wait 2;screen;wait 0.5;screen;release")
            .Split("visible Main Camera/Flash");
        Assert.Equal(4, Run.Lines(screens[1], "visible Managers/EnemyManager/").Count);
        Assert.Empty(Run.Lines(screens[1], "image MarkerCanvas/")); // every AI on screen: no arrow
        Assert.StartsWith(" 成功吞噬了", Run.Text(screens[2], "Canvas/UI_GamePlay/Kill"));
        var before = Run.Lines(screens[3], "image MarkerCanvas/");
        var after = Run.Lines(screens[4], "image MarkerCanvas/");
        // A line such as image MarkerCanvas/3 at (...) splits on slash and space into image,
        // MarkerCanvas, 3 and so on, so [2] is the AI's number; AI 2's arrow is gone.
        Assert.Equal(new[] { "0", "1", "3" }, after.ConvertAll(line => line.Split('/', ' ')[2])); // AI 2 swallowed
        for (int i = 0; i < after.Count; i++)
        {
            Assert.NotEqual(before[i], after[i]); // each arrow follows its AI
            // Every arrow left must sit at x = ±490 or y = ±910.
            Assert.Matches(@"at \(-?490.0, |, -?910.0, 0.0\)", after[i]);
        }
    }
}

public class EndJobs
{
    const string Start = "wait 3;click Canvas/UI_GameStart/StartBtn;";
    /// <summary>
    /// The same drag as in P6, which eats one food.
    /// </summary>
    const string EatFood = "wait 1;press 540 900;move 540 920;wait 2.7;release;";

    [Fact]
    public void P10_ReachingTheShareWinsTheLevel()
    {
        // With these two parameters, the single food eaten is enough to win.
        var run = new Run("Score_Best=0.001", "Score_Rate=0");
        string screen = run.Play(Start + EatFood + "wait 3;screen;wait 2;screen;click Canvas/UI_Win/ContinueBtn;wait 1;screen");
        Assert.Equal("Lv1", Run.Text(screen, "Canvas/UI_Win/First"));
        Assert.Equal("Lv2", Run.Text(screen, "Canvas/UI_Win/Last"));
        var markers = Run.Lines(screen, "image MarkerCanvas");
        // There are three dumps with equal marker lines, so the list splits in thirds; the first
        // two dumps, 2 s apart on the win screen, must match.
        int count = markers.Count / 3;
        Assert.Equal(markers.GetRange(0, count), markers.GetRange(count, count));
        var times = Regex.Matches(screen, "GameTime: \"(.*)\"");
        Assert.Equal("Level 2", Run.Text(screen, "Canvas/UI_GamePlay/Tips/Text").Split('\n')[0]);
        // After Continue, level 2's countdown starts at four minutes and Save_LV 2 is written,
        // tab-separated, to PlayerPrefs.txt.
        Assert.StartsWith("04:", times[times.Count - 1].Groups[1].Value);
        Assert.Contains("Save_LV\t2", File.ReadAllText(Path.Combine(run.DataDir, "PlayerPrefs.txt")));

        run = new Run("Score_Best=0.001", "Score_Rate=0"); // Restart, then Home, from the win screen
        screen = run.Play(Start + EatFood + "wait 5;click Canvas/UI_Win/RestartBtn;wait 2;screen;" + EatFood + "wait 5;click Canvas/UI_Win/ReturnBtn;wait 1;screen");
        // The part before UI_GameStart is the restarted level's dump, and the rest is the lobby's
        // after Home.
        string restarted = screen.Substring(0, screen.IndexOf("UI_GameStart"));
        Assert.DoesNotContain("UI_Win", restarted);
        Assert.Equal("Level 1", Run.Text(restarted, "Canvas/UI_GamePlay/Tips/Text").Split('\n')[0]);
        Assert.Equal("02:57:99", Run.Text(restarted, "Canvas/UI_GamePlay/GameInfo/GameTime")); // running again
        Assert.Contains("State_Game 状态切换至 StateMachines.Application.State_Lobby", run.Log);
        Assert.DoesNotContain("UI_Win", screen.Substring(screen.IndexOf("UI_GameStart")));
        // Going Home from the win screen leaves no saved level.
        Assert.DoesNotContain("Save_LV", File.ReadAllText(Path.Combine(run.DataDir, "PlayerPrefs.txt")));
    }

    [Fact]
    public void P11_P12_LossOffersOneReviveWhenInterstitialsAreOn()
    {
        // Without interstitials, the swallowed player gets the end screen and no revive screen.
        string screen = new Run().Play(Start + "wait 29;screen");
        Assert.Contains("text Canvas/UI_GameEnd/Title", screen);
        Assert.DoesNotContain("UI_Reborn", screen);

        var run = new Run("Interstitial=1");
        // With Interstitial=1, the revive screen is up at 28 s; reviving must show an
        // interstitial, return to play and show the player again in the last dump.
        screen = run.Play(Start + "wait 28;screen;click Canvas/UI_Reborn/RebornYes;wait 2;screen");
        Assert.Contains("text Canvas/UI_Reborn/Title: \"Have been eaten...\"", screen);
        Assert.Contains("android: ShowInterstitialAd", run.Log);
        Assert.Contains("State_GameReBorn 状态切换至 StateMachines.Game.State_GamePlay", run.Log);
        Assert.Contains("visible Managers/PlayerManager/0/Visual", screen.Substring(screen.LastIndexOf("Reborn/Score")));

        // Reviving after a 5 s clock ran out must show 00:5x two seconds later.
        screen = new Run("Interstitial=1", "PlayerTime=5").Play(Start + "wait 7;click Canvas/UI_Reborn/RebornYes;wait 2;screen");
        Assert.StartsWith("00:5", Run.Text(screen, "Canvas/UI_GamePlay/GameInfo/GameTime"));
    }

    [Fact]
    public void P13_GameOverShowsTimeAndScoresThenRestarts()
    {
        var run = new Run("PlayerTime=5");
        string screen = run.Play(Start + "wait 6;screen;click Canvas/UI_GameEnd/Restart;wait 1;screen");
        // The end screen shows 5 s played and zero scores; Restart leads back to the lobby, and no
        // Save_Time is kept.
        Assert.Equal("00:00:05", Run.Text(screen, "Canvas/UI_GameEnd/Time/Time"));
        Assert.Equal("0", Run.Text(screen, "Canvas/UI_GameEnd/Score"));
        Assert.Equal("0", Run.Text(screen, "Canvas/UI_GameEnd/Best"));
        Assert.Contains("State_Game 状态切换至 StateMachines.Application.State_Lobby", run.Log);
        Assert.Contains("text Canvas/UI_GameStart/Start/StartText", screen.Substring(screen.LastIndexOf("UI_GameEnd")));
        Assert.DoesNotContain("Save_Time", File.ReadAllText(Path.Combine(run.DataDir, "PlayerPrefs.txt")));
    }

    [Fact]
    public void P14_PauseFreezesTheClockUntilContinue()
    {
        var run = new Run();
        // The script clicks Pause, waits 2 s, clicks Continue, waits 1 s, then Pause and Home: the
        // first two times must match and the third must have moved on.
        string screen = run.Play(Start + "wait 1;click Canvas/UI_GamePlay/Pause;screen;wait 2;screen;click Canvas/UI_Pause/Continue;wait 1;screen;click Canvas/UI_GamePlay/Pause;click Canvas/UI_Pause/Home;wait 1;screen");
        var times = Regex.Matches(screen, "GameTime: \"(.*)\"");
        Assert.Contains("text Canvas/UI_Pause/Continue/Text", screen);
        Assert.Equal(times[0].Groups[1].Value, times[1].Groups[1].Value);
        Assert.NotEqual(times[1].Groups[1].Value, times[2].Groups[1].Value);
        Assert.Contains("State_Game 状态切换至 StateMachines.Application.State_Lobby", run.Log);
    }

    [Fact]
    public void P19_OnlineParametersTuneTheGame()
    {
        string screen = new Run("PlayerTime=60").Play(Start + "wait 1;screen");
        // The tip's second line shows the level time, 60 s from the parameter.
        Assert.Equal("60s", Run.Text(screen, "Canvas/UI_GamePlay/Tips/Text").Split('\n')[1]);
        var run = new Run();
        // Without parameters, the error is logged and the 180 s default stays.
        screen = run.Play(Start + "wait 1;screen");
        Assert.Contains("在线参数错误", run.Log);
        Assert.Equal("180s", Run.Text(screen, "Canvas/UI_GamePlay/Tips/Text").Split('\n')[1]);
        // The parameter is written with a point but must be shown with the German comma.
        screen = new Run("PlayerTime=60.5") { Lang = "de_DE.UTF-8" }.Play(Start + "wait 1;screen"); // a comma-decimal device
        Assert.Equal("60,5s", Run.Text(screen, "Canvas/UI_GamePlay/Tips/Text").Split('\n')[1]);
    }

    [Fact]
    public void P20_AdsAnalyticsAndBackQuits()
    {
        var run = new Run("Banner=1");
        run.Play(Start + "wait 1;click Canvas/UI_GamePlay/Pause;click Canvas/UI_Pause/Home;wait 1;key Escape;wait 1;screen");
        Assert.Contains("android: ShowBannerAd", run.Log);
        Assert.Contains("umeng: event GameCount", run.Log);
        Assert.Contains("android: AppQuit", run.Log);
        // Escape in the lobby quits, and nothing may reach standard output.
        Assert.Equal("", run.Out.Trim());
    }

    [Fact]
    public void P23_AddTimeGives60SecondsForAClickedAd_ElseToasts()
    {
        var run = new Run("Interstitial=1");
        // An interstitial that is not clicked gives a failure toast, and without Interstitial the
        // Addtime button is not shown.
        run.Play(Start + "wait 1;click Canvas/UI_GamePlay/Addtime");
        Assert.Contains("android: ShowInterstitialAd", run.Log);
        Assert.Contains("android: toast 操作失败", run.Log);
        string screen = new Run().Play(Start + "wait 1;screen");
        Assert.DoesNotContain("Canvas/UI_GamePlay/Addtime", screen);
        // A clicked ad adds 60 s: 180 - 1 + 60 = 239 s, shown as 03:5x.
        screen = new Run("Interstitial=1") { AdClick = "1" }.Play(Start + "wait 1;click Canvas/UI_GamePlay/Addtime;wait 0.1;screen");
        Assert.StartsWith("03:5", Run.Text(screen, "Canvas/UI_GamePlay/GameInfo/GameTime"));
    }

    [Fact]
    public void P24_LeavingAndQuittingKeepTheRunTimeAndCountdown()
    {
        var run = new Run();
        run.Play("wait 1;away;wait 1");
        Assert.Equal("", run.Out); // away is a command of the start
        // Leaving must have written the run time and both countdown keys to the preferences.
        string[] prefs = File.ReadAllLines(Path.Combine(run.DataDir, "PlayerPrefs.txt"));
        Assert.Contains("RunTime\t0", prefs); // seconds of play: no whole minute yet
        Assert.Contains(prefs, line => line.StartsWith("timing\t"));
        Assert.Contains(prefs, line => line.StartsWith("if_timing\t"));
    }
}

public class ServiceJobs
{
    [Fact]
    public void P15_SettingsSwitchMusicOffAndKeepIt()
    {
        var run = new Run();
        string screen = run.Play("wait 3;click Canvas/UI_GameStart/SettingBtn;click Canvas/UI_Setting/Music;screen;click Canvas/UI_Setting/Close;screen");
        Assert.Equal("OFF", Run.Text(screen, "Canvas/UI_Setting/Music/Text"));
        Assert.Contains("audio: mixer MusicVolume = -80", run.Log);
        // LastIndexOf finds the close button's line in the first dump; skipping 30 characters
        // steps past that match, and nothing after it may name UI_Setting.
        Assert.DoesNotContain("UI_Setting", screen.Substring(screen.LastIndexOf("UI_Setting/Close/Text")).Substring(30));
        // A new launch must still show music OFF.
        screen = run.Play("wait 3;click Canvas/UI_GameStart/SettingBtn;screen");
        Assert.Equal("OFF", Run.Text(screen, "Canvas/UI_Setting/Music/Text"));
    }

    [Fact]
    public void P16_ShopPurchaseFailsUnpaid()
    {
        var run = new Run();
        string screen = run.Play("wait 3;click Canvas/UI_GameStart/SettingBtn;click Canvas/UI_Setting/Shop;click Canvas/UI_Shop/RemoveAD;screen;click Canvas/UI_PurchaseFailed/OK;click Canvas/UI_Shop/CloseBtn;screen");
        Assert.Contains("text Canvas/UI_PurchaseFailed/Text", screen);
        // As in P15, the offsets step past the last matched line; nothing after it may name the
        // closed panel.
        Assert.DoesNotContain("UI_PurchaseFailed", screen.Substring(screen.LastIndexOf("UI_PurchaseFailed/OK/Text") + 30));
        Assert.DoesNotContain("UI_Loading", screen);
        Assert.DoesNotContain("UI_Shop", screen.Substring(screen.LastIndexOf("CloseBtn/Text") + 20));
        // The purchase failed, so IsRemoveAD True must never be saved.
        Assert.DoesNotContain("IsRemoveAD\tTrue", File.ReadAllText(Path.Combine(run.DataDir, "PlayerPrefs.txt")));
    }

    [Fact]
    public void P17_LeaderboardOpensNothingWhenNotSignedIn()
    {
        var run = new Run();
        run.Play("wait 3;click Canvas/UI_GameStart/RankBtn");
        Assert.Contains("HandleAuthenticated: success = False", run.Log);
        Assert.DoesNotContain("social: show leaderboard", run.Log);
    }

    [Fact]
    public void P18_GameOverAsksForARatingOrShowsAnAd()
    {
        // With TimeInterval=0, a 5 s game over at about 7 s must bring the rating dialog and the
        // RateCount event.
        var run = new Run("PlayerTime=5", "TimeInterval=0");
        run.Play("wait 3;click Canvas/UI_GameStart/StartBtn;wait 7");
        Assert.Contains("zytools: rate dialog \"RATE US！\"", run.Log);
        Assert.Contains("umeng: event RateCount", run.Log);
        // With interstitials on and Reborn=0, the game over must show an ad instead of the dialog.
        var other = new Run("PlayerTime=5", "Interstitial=1", "Reborn=0");
        other.Play("wait 3;click Canvas/UI_GameStart/StartBtn;wait 7");
        Assert.DoesNotContain("rate dialog", other.Log);
        Assert.Contains("android: ShowInterstitialAd", other.Log);
    }

    [Fact]
    public void P22_RKeyAndShareWriteAPngScreenshot()
    {
        var run = new Run("PlayerTime=5");
        string png = Path.Combine(run.DataDir, "cache", "lastss.png");
        run.Play("wait 3;key R;wait 0.2");
        byte[] bytes = File.ReadAllBytes(png);
        // A PNG starts with 0x89 and P N G; bytes 16 to 19 are the IHDR width, big-endian, which
        // must be 540.
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, bytes[..4]);
        Assert.Equal(540, (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19]);
        // The file is deleted so that its reappearance proves the share button wrote it.
        File.Delete(png);
        run.Play("wait 3;click Canvas/UI_GameStart/StartBtn;wait 6;click Canvas/UI_GameEnd/Share;wait 0.2");
        Assert.True(File.Exists(png));
    }
}
