/*
 * PopupKit adds small extension readers over a GamePlayer's printed Screens and full Output.
 * PopupTests uses them to check the store, tasks, settings, gold speed, offline earnings, tutorial
 * and video buttons. Each test seeds prefs through Returning or a GamePlayer of its own, plays a
 * script, and then checks screens indexed by the order of the shows, with a negative index
 * counting from the last, along with the saved prefs.
 */
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

/// <summary>Small readers of what the player printed, shared by the popup, platform and task rule tests.</summary>
static class PopupKit
{
    /// <summary>The lines of one list row: from the line whose text is `first` to the next line at the same path.</summary>
    public static string Row(this GamePlayer g, string first, int screen = -1)
    {
        // A negative screen index counts back from the last screen, as Text does.
        var s = g.Screens;
        var lines = s[screen < 0 ? s.Length + screen : screen].Split('\n');
        // The row is found by its label text. A first of "Lv.4:" matches a line ending ": Lv.4:".
        int i = Array.FindIndex(lines, l => l.EndsWith(": " + first));
        if (i < 0) return null;
        // This is the label's object path. Every row's label is printed at this same path, so the
        // next row's label ends the row.
        var path = lines[i].Split(": ")[0] + ": ";
        // The first line is always kept even though it starts with the path. The last row on a
        // screen runs to the end of that screen.
        return string.Join("\n", lines.Skip(i).TakeWhile((l, n) => n == 0 || !l.StartsWith(path)));
    }

    /// <summary>An object without text (a red dot) is seen when `click NAME` found it active.</summary>
    public static bool Seen(this GamePlayer g, string clicked) => !g.Output.Contains("? no object " + clicked + "\n");

    public static string Tip(this GamePlayer g, int screen = -1) => g.Text("TipTxt", screen);

    /// <summary>
    /// This counts the lines on one screen whose object path ends with pathEnd, whatever their
    /// text.
    /// </summary>
    public static int Count(this GamePlayer g, string pathEnd, int screen = -1) =>
        g.Screens[screen < 0 ? g.Screens.Length + screen : screen].Split('\n').Count(l => l.Split(": ")[0].EndsWith(pathEnd));

    /// <summary>
    /// It uses the local clock, unlike Returning's offline time, which is built from UTC.
    /// </summary>
    public static string Local(TimeSpan fromNow) => DateTime.Now.Add(fromNow).ToString();
}

/// <summary>Jobs 10 to 15 and 21: store, tasks, settings, gold speed, offline earnings, tutorial, video buttons.</summary>
public class PopupTests
{
    /// <summary>
    /// The top level is 8 and the next item unlock is an hour away. Screen 0 is the board, screen 1
    /// is the store's hammer tab and the last screen follows the failed video buy.
    /// </summary>
    [Fact]
    public void StoreHammerTabPicksButtonsByTopLevel()
    {
        var game = GamePlayer.Returning(2, new JsonObject { ["CurToolMaxLevelKey"] = 8, ["NextTimeUnlockItemKey"] = PopupKit.Local(TimeSpan.FromHours(1)) })
            .Play("wait 3; click CloseBtn; show; click StoreBtn; show; click RVBuyBtn; show");
        Assert.Equal("!", game.Text("StoreBtn/RedPoint", 0)); // top level 6 or more
        // At top level 8, each of these rows picks a different button: gold, a free video, gems,
        // locked, or a hidden name.
        Assert.Contains("GlodBuyBtn/Txt: 金币购买", game.Row("Lv.4:", 1));
        Assert.Contains("RVBuyBtn/Txt: 免费", game.Row("Lv.3:", 1));
        Assert.Contains("GemBuyBtn/Txt: 宝石购买", game.Row("Lv.6:", 1));
        Assert.Contains("NoActiveBtn/Txt: 未解锁", game.Row("Lv.7:", 1));
        Assert.Contains("NameTxt: ???", game.Row("Lv.9:", 1));
        Assert.Equal("视频播放失败", game.Tip());
        // Cells 1 and 2 hold the saved hammers, and cell 3 stays empty because the failed video
        // gave nothing.
        Assert.False(game.Shows("Cell3/LevelBG/LevelTxt")); // nothing given
    }

    /// <summary>
    /// Screen 1 is the hammer tab at the default top level. Screen 2 is the item tab after clicking
    /// its red dot, and the last screen follows the failed video unlock.
    /// </summary>
    [Fact]
    public void StoreItemTabOffersVideoUnlockOfNextItem()
    {
        var game = GamePlayer.Returning().Play(
            "wait 3; click CloseBtn; show; click StoreBtn; show; click ItemTab; click ItemTab/RedPoint; show; click RVBtn; show");
        Assert.Equal("!", game.Text("StoreBtn/RedPoint", 0));
        Assert.Contains("GlodBuyBtn", game.Row("Lv.1:", 1)); // top level 5 or less: only level 1 is sold
        Assert.Contains("NoActiveBtn/Txt: 未解锁", game.Row("Lv.2:", 1));
        // The red dot was active when it was clicked.
        Assert.True(game.Seen("ItemTab/RedPoint"));
        var next = game.Row("Lv.2:", 2);
        Assert.Contains("ContentTxt: 点击按钮提前解锁", next);
        Assert.Contains("RVBtn/Txt: 看视频解锁", next);
        Assert.Contains("LockTxt: 已 解 锁", game.Row("Lv.1:", 2));
        Assert.Contains("ContentTxt: 通关第3关解锁", game.Row("Lv.3:", 2));
        Assert.Contains("LockTxt: 未 解 锁", game.Row("Lv.3:", 2));
        Assert.Equal("视频播放失败", game.Tip());
        // The failed video saves no unlocked item id.
        Assert.Null(game.Prefs["CurUnlockItemIdKey"]);
    }

    /// <summary>
    /// The unlock time is written two minutes ahead in the test's format and read by the game under
    /// de_DE. The pattern allows the seconds spent before the show.
    /// </summary>
    [Fact]
    public void StoreItemCountdownReplacesVideoAndClearsRedDots()
    {
        // The saved unlock time still reads after the device language changes (to German).
        var game = GamePlayer.Returning(2, new JsonObject { ["NextTimeUnlockItemKey"] = PopupKit.Local(TimeSpan.FromMinutes(2)) })
            .Play("wait 3; click CloseBtn; click StoreBtn; click ItemTab; click ItemTab/RedPoint; show", language: "de_DE");
        var next = game.Row("Lv.2:");
        Assert.Matches(@"TimeBG/Time: 00:01:[0-5]\d", next);
        Assert.DoesNotContain("RVBtn", next);
        // A countdown replaces the item tab's red dot, and the store button's red dot clears with
        // it.
        Assert.False(game.Seen("ItemTab/RedPoint"));
        Assert.False(game.Shows("StoreBtn/RedPoint"));
    }

    /// <summary>
    /// Screen 0 is the task panel on day one. Screen 1 follows two taps on receive. The last screen
    /// is after the panel closes.
    /// </summary>
    [Fact]
    public void CheckInPaysDayOneAndClearsRedDots()
    {
        var game = GamePlayer.Returning().Play(
            "wait 3; click CloseBtn; wait 2; click TaskBtn; click CheckInTab/RedPoint; click DailyTab/RedPoint; show; " +
            "click ReceiveBtn; click ReceiveBtn; wait 2; click Tabs/CheckInTab/RedPoint; show; click CloseBtn; show");
        Assert.Equal("!", game.Text("TaskBtn/RedPoint", 0));
        Assert.Equal("今天", game.Text("Day1/CurDay", 0));
        Assert.True(game.Seen("CheckInTab/RedPoint"));
        Assert.False(game.Seen("DailyTab/RedPoint"));
        Assert.Equal("已签到", game.Text("Day1/Received", 1));
        Assert.False(game.Shows("Day2/Received", 1));
        Assert.Equal("明天再来", game.Text("GameDialyTaskView/NoReceive", 1));
        // Ten gems, also the saved amount, show that the second tap on receive paid nothing.
        Assert.Equal("10", game.Text("Gem/GemTxt", 1));
        Assert.False(game.Seen("Tabs/CheckInTab/RedPoint"));
        Assert.False(game.Shows("TaskBtn/RedPoint"));
        Assert.Equal(1, game.Int("CurDialyGotStrSaveKey"));
        Assert.Equal(10, game.Int("GemSaveKey"));
    }

    /// <summary>
    /// Music starts on, so the three taps turn it off, on and off again, and screens 0 to 2 follow
    /// them. Haptics is turned off before the round.
    /// </summary>
    [Fact]
    public void SettingsToggleMusicAndVibration()
    {
        var game = GamePlayer.Returning().Play(
            "wait 3; click CloseBtn; click SettingBtn; click MusicBtn; show; click MusicBtn; show; click MusicBtn; " +
            "click HapticBtn; click CloseBtn; click PlayBtn; wait 1; touch 6; show");
        Assert.DoesNotContain("music:", game.Screens[0]);
        Assert.Contains("music: bg/mixturegame_bg", game.Screens[1]);
        Assert.DoesNotContain("music:", game.Screens[2]); // the round's music stays off too
        Assert.NotEqual("0", game.Text("BreakGlodTxt")); // items were hit
        Assert.DoesNotContain("[vibrator]", game.Log);
        // A fallback of 1 means a missing key would fail this check, so it proves a 0 was saved.
        Assert.Equal(0, game.Int("GameMusicOnKey", 1));
        Assert.Equal(0, game.Int("GameHapticOnKey", 1));
    }

    /// <summary>
    /// The first run has no boost, so the video fails and the speed stays at 100%. The second run
    /// saves 10 boosted seconds at 200%, and after a 10 s wait the boost has run out.
    /// </summary>
    [Fact]
    public void SpeedPopupVideoFailsAndSavedBoostCountsDownToNormal()
    {
        var popup = GamePlayer.Returning().Play("wait 3; click CloseBtn; click SpeedBtn; show; click GameSpeedPopup/RVBtn; show");
        Assert.Equal("金币产出速度翻倍", popup.Text("GameSpeedPopup/Title", 0));
        Assert.Equal("视频播放失败", popup.Tip());
        Assert.Equal("速度x100%", popup.Text("SpeedBtn/SpeedView"));

        var boosted = GamePlayer.Returning(2, new JsonObject { ["GlodSpeedTimeSaveKey"] = 10f, ["GlodSpeedSaveKey"] = 200 })
            .Play("wait 3; click CloseBtn; click SpeedBtn; show; wait 10; show");
        // The timer is under ten seconds on screen 0.
        Assert.Matches(@"^00:00:0\d$", boosted.Text("SpeedBtn/TimeTxt", 0));
        Assert.Equal("速度x200%", boosted.Text("SpeedBtn/SpeedView", 0));
        Assert.False(boosted.Shows("GameSpeedPopup/Title", 0)); // no popup while boosted
        Assert.Equal("加速", boosted.Text("SpeedBtn/SpeedTxt"));
        Assert.False(boosted.Shows("SpeedBtn/TimeTxt"));
        Assert.Equal("速度x100%", boosted.Text("SpeedBtn/SpeedView"));
        Assert.Equal(100, boosted.Int("GlodSpeedSaveKey"));
    }

    /// <summary>
    /// This reads the balance on the given screen without its thousands commas.
    /// </summary>
    static long Gold(GamePlayer g, int screen) => long.Parse(g.Text("Glod/GlodTxt", screen).Replace(",", ""));

    /// <summary>
    /// The rich player starts with 250 gems. The failed video leaves 50000 gold, the first gem tap
    /// pays twice the offline earnings and takes 100 gems, and the second tap takes nothing more.
    /// The poor player starts with 50 gems, which is too few, so closing pays the earnings once and
    /// the gems stay at 50.
    /// </summary>
    [Fact]
    public void OfflinePopupPaysOnceTwiceForGemsOrRefuses()
    {
        var rich = GamePlayer.Returning(2, new JsonObject { ["GemSaveKey"] = 250 })
            .Play("wait 3; click GameOfflinePopup/RVBtn; show; click GemBtn; click GemBtn; wait 2; show");
        long earned = long.Parse(rich.Text("GameOfflinePopup/GlodTxt", 0));
        Assert.True(earned > 0);
        Assert.Equal("视频播放失败", rich.Tip(0));
        Assert.Equal(50000, Gold(rich, 0));
        Assert.Equal(50000 + 2 * earned, Gold(rich, 1));
        Assert.False(rich.Shows("GameOfflinePopup/Title", 1));
        Assert.Equal(150, rich.Int("GemSaveKey"));

        var poor = GamePlayer.Returning(2, new JsonObject { ["GemSaveKey"] = 50 })
            .Play("wait 3; click GemBtn; show; click CloseBtn; click CloseBtn; wait 2; show");
        earned = long.Parse(poor.Text("GameOfflinePopup/GlodTxt", 0));
        Assert.Equal("宝石不足", poor.Tip(0));
        Assert.Equal(50000 + earned, Gold(poor, 1));
        Assert.False(poor.Shows("GameOfflinePopup/Title", 1));
        Assert.Equal(50, poor.Int("GemSaveKey"));
    }

    [Fact]
    public void TutorialStepsZeroToFiveOnSecondLaunch()
    {
        // These prefs have no tutorial step or offline time, so the tutorial runs from step 0, and
        // the script has no popup to close.
        var game = new GamePlayer(new JsonObject { ["CurLevelKey"] = 2, ["CurDialyTimeStrSaveKey"] = DateTime.Today.ToString() }).Play(
            "wait 3; show; click GenerateBtn; show; drag Cell2 Cell3; wait 1; click OKBtn; wait 1; show; " +
            "drag Cell3 Recycle; wait 1; show; drag Cell1 ToolArea; show; click PlayBtn; wait 1; show");
        Assert.Equal("点击生成按钮，购买一把锤子", game.Text("Tip0/Txt", 0));
        Assert.Equal("拖动锤子，把两把相同的锤子合成一把", game.Text("Tip1/Txt", 1));
        // Cells 1 and 2 hold hammers, so the bought one goes into the first free cell, cell 3.
        Assert.Equal("1", game.Text("Cell3/LevelBG/LevelTxt", 1)); // the bought hammer
        Assert.Equal("把锤子拖到回收区，卖掉它", game.Text("Tip2/Txt", 2));
        Assert.Equal("2", game.Text("Cell3/LevelBG/LevelTxt", 2)); // merged onto the 3rd cell
        Assert.Equal("把锤子拖到装备区，装备它", game.Text("Tip3/Txt", 3));
        Assert.False(game.Shows("Cell3/LevelBG/LevelTxt", 3)); // sold
        Assert.Equal("点击开始按钮，开始游戏", game.Text("Tip4/Txt", 4));
        Assert.Equal("按住屏幕开始", game.Text("StartTip"));
        Assert.False(game.Shows("GameTutorialTipPopup/Tip4/Txt"));
        // Step 5 is saved once the round starts.
        Assert.Equal(5, game.Int("CurTutorialStepKey"));
    }

    /// <summary>
    /// Both video buttons fail, so gems stay at 0 and hearts stay at the default 2.
    /// </summary>
    [Fact]
    public void VideoButtonsForGemsAndHeartsEndInFailureTip()
    {
        var game = GamePlayer.Returning().Play("wait 3; click CloseBtn; wait 2; click AddGemBtn; show; click AddHeartBtn; wait 1; show");
        Assert.Equal("视频播放失败", game.Tip(0));
        Assert.Equal("视频播放失败", game.Tip(1));
        Assert.Equal("0", game.Text("Gem/GemTxt"));
        Assert.Equal("X2", game.Text("HeartTxt"));
        Assert.Equal(0, game.Int("GemSaveKey"));
        // With a fallback of 2, a missing key also counts as two hearts.
        Assert.Equal(2, game.Int("GemHeartKey", 2));
    }
}
