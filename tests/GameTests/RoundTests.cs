/// <summary>Jobs 2-4: the smash round, the win popup and the failure popup, played from a saved game.</summary>
public class RoundTests
{
    /// <summary>Take the offline popup, then start the round from the board.</summary>
    internal const string Play = BoardTests.Board + "click PlayBtn; wait 1; ";
    /// <summary>
    /// Thousands commas are removed, so "12,500" becomes 12500. A missing label gives null, and
    /// this then throws, failing the test.
    /// </summary>
    internal static long Num(string text) => long.Parse(text.Replace(",", ""));

    /// <summary>
    /// The screens in order are: 0 before the hold, 1 after 3.5 s, 2 and 3 after two half-second
    /// holds during the obstacle's shake, and 4 after one more second.
    /// </summary>
    [Fact]
    public void HoldingBreaksItemsForGoldAndGemsAndTheSturdyObstacleShakesAndSlows()
    {
        // Level 2: items 1-3, the sturdy obstacle, items 5-6, the treasure, item 8.
        var game = GamePlayer.Returning(2).Play(Play + "show; touch 3.5; show; touch 0.5; show; touch 0.5; show; touch 1; show");
        Assert.Equal("按住屏幕开始", game.Text("RoundHUD/StartTip", 0));
        Assert.False(game.Shows("RoundHUD/StartTip", 1));
        Assert.Equal("1", game.Text("RoundHUD/BreakGemTxt", 1));
        // The round total only grows in steps of 50, the pay for each hit in this round.
        Assert.Equal(0, Num(game.Text("RoundHUD/BreakGlodTxt", 1)) % 50);
        Assert.True(Num(game.Text("RoundHUD/BreakGlodTxt", 1)) > 0);
        Assert.Equal("速度2档", game.Text("SpeedHUD/SpeedTxt", 1));
        // The obstacle takes a gear and, while the hammer shakes, nothing breaks though the screen is held.
        Assert.Equal("速度1档", game.Text("SpeedHUD/SpeedTxt", 2));
        // No gold comes in between screens 2 and 3 even though the screen is held.
        Assert.Equal(game.Text("RoundHUD/BreakGlodTxt", 2), game.Text("RoundHUD/BreakGlodTxt", 3));
        Assert.True(Num(game.Text("RoundHUD/BreakGlodTxt", 4)) > Num(game.Text("RoundHUD/BreakGlodTxt", 3)));
    }

    /// <summary>
    /// The 20 s hold finishes the level. Screen 0 shows the item unlock popup before the win popup.
    /// Screen 1 is the win popup, screen 2 follows its failed video, and the last screen is after
    /// two taps on receive.
    /// </summary>
    [Fact]
    public void FinishWinsWithUnlockPopupThenWinPopupPaysAndLevelsUp()
    {
        // An empty board earns no gold on its own, so the balance moves only by the round's pay.
        var game = GamePlayer.Returning(2, new() { ["CurToolViewLeve1lKey"] = 0, ["CurToolViewLeve2lKey"] = 0 })
            .Play(Play + "touch 20; show; click OKBtn; show; click RVBtn; show; click ReceiveBtn; click ReceiveBtn; wait 2; show");
        Assert.Equal("瓷瓶", game.Text("GameUnlockItemPopup/NameTxt", 0));
        Assert.False(game.Shows("GameWinPopup/Title", 0));
        var earned = game.Text("RoundHUD/BreakGlodTxt", 1);
        // The win popup pays exactly what the round broke for.
        Assert.Equal(earned, game.Text("GameWinPopup/GlodTxt", 1));
        Assert.Equal("1", game.Text("GameWinPopup/GemTxt", 1));
        Assert.Equal("视频播放失败", game.Text("TipTxt", 2));
        Assert.True(game.Shows("GameWinPopup/Title", 2));
        Assert.False(game.Shows("GameWinPopup/Title"));
        Assert.Equal("第3关", game.Text("PlayBtn/LevelTxt"));
        Assert.Equal(50000 + Num(earned), Num(game.Text("TopHUD/Glod/GlodTxt"))); // paid once for two taps
        Assert.Equal("1", game.Text("TopHUD/Gem/GemTxt"));
        Assert.Equal(3, game.Int("CurLevelKey"));
        Assert.Equal(1, game.Int("DialyLevelCountSaveKey"));
        // The item unlocked by this win is saved as id 2.
        Assert.Equal(2, game.Int("CurUnlockItemIdKey"));
    }

    /// <summary>
    /// Screen 0 shows the countdown at 4 with only the heart revival. One second later, screen 1
    /// shows 3 and the restart button. When the countdown runs out, the round restarts with zero
    /// gold at the same level.
    /// </summary>
    [Fact]
    public void FirmObstacleFailsAndTheCountdownRestartsTheRoundAtZero()
    {
        // Level 3: its third item is the death obstacle.
        var game = GamePlayer.Returning(3).Play(Play + "touch 3; show; wait 1; show; wait 4; show");
        Assert.Equal("失败", game.Text("GameFailedPopup/Title", 0));
        Assert.Equal("4", game.Text("GameFailedPopup/CutTimeTxt", 0));
        Assert.Equal("爱心复活", game.Text("RevivalBtn/Heart", 0));
        Assert.False(game.Shows("RestartBtn/Txt", 0));
        Assert.Equal("3", game.Text("GameFailedPopup/CutTimeTxt", 1));
        Assert.Equal("重新开始", game.Text("RestartBtn/Txt", 1));
        Assert.False(game.Shows("GameFailedPopup/Title"));
        Assert.Equal("按住屏幕开始", game.Text("RoundHUD/StartTip"));
        Assert.Equal("0", game.Text("RoundHUD/BreakGlodTxt"));
        Assert.Equal("第3关", game.Text("RoundHUD/LevelTxt"));
        Assert.Equal(3, game.Int("CurLevelKey"));
    }

    /// <summary>
    /// Spending a heart closes the popup without a new start tip and keeps the round's gold, and
    /// further holding earns more. The saved hearts drop from the default 2 to 1.
    /// </summary>
    [Fact]
    public void HeartRevivesTheRoundWhereItStopped()
    {
        var game = GamePlayer.Returning(3).Play(Play + "touch 3; show; click RevivalBtn; show; touch 2; show");
        Assert.False(game.Shows("GameFailedPopup/Title", 1));
        Assert.False(game.Shows("RoundHUD/StartTip", 1));
        Assert.Equal(game.Text("RoundHUD/BreakGlodTxt", 0), game.Text("RoundHUD/BreakGlodTxt", 1));
        Assert.True(Num(game.Text("RoundHUD/BreakGlodTxt")) > Num(game.Text("RoundHUD/BreakGlodTxt", 1)));
        Assert.Equal(1, game.Int("GemHeartKey"));
    }

    /// <summary>
    /// With no hearts, the revival is a video, which fails, so the popup stays. The restart button,
    /// which appears once the countdown ticks, starts the round over at zero.
    /// </summary>
    [Fact]
    public void WithoutHeartsRevivalIsAVideoAndTheRestartButtonRestarts()
    {
        var game = GamePlayer.Returning(3, new() { ["GemHeartKey"] = 0 })
            .Play(Play + "touch 3; click RevivalBtn; show; wait 1; click RestartBtn; show");
        Assert.Equal("看视频复活", game.Text("RevivalBtn/RV", 0));
        Assert.False(game.Shows("RevivalBtn/Heart", 0));
        Assert.Equal("视频播放失败", game.Text("TipTxt", 0));
        Assert.True(game.Shows("GameFailedPopup/Title", 0));
        Assert.False(game.Shows("GameFailedPopup/Title"));
        Assert.Equal("按住屏幕开始", game.Text("RoundHUD/StartTip"));
        Assert.Equal("0", game.Text("RoundHUD/BreakGlodTxt"));
        Assert.Equal(0, game.Int("GemHeartKey"));
    }
}
