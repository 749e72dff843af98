/*
 * These tests cover the debug panel, the Android platform calls, pause and resume, the screenshot
 * key and the screen ratio layouts. Each test launches the game from a saved state, plays one
 * command script and then checks the screens printed by show, the standard-error log, the saved
 * prefs or a file written to the work directory. Screens are counted in the order the shows ran.
 */
using System.IO.Compression;
using System.Text.Json.Nodes;

/// <summary>Jobs 16 to 20: debug panel, Android, pause and resume, screenshot, screen ratio.</summary>
public class PlatformTests
{
    /// <summary>
    /// The screens in order are: 0 is the board, 1 is with AUTO on after the merge, 2 is after the
    /// debug inputs, including the invalid "x", and 3 is the store after the valid inputs. The last
    /// screen is the test round played with the tool set to 60.
    /// </summary>
    [Fact]
    public void DebugPanelSetsValuesAutoMergesAndTestsRoundWithChosenTool()
    {
        var game = GamePlayer.Returning().Play(
            "wait 3; click CloseBtn; wait 1; show; click AutoBtn; wait 1; show; click AutoBtn; click DebugBtn; " +
            "type LevelInput 4; click Glod1KBtn; click Gem100Btn; wait 1; type Item01 x; show; type Item01 2; type ToolInput 60; " +
            "type GlodSpeedInput 3; click StoreBtn; show; click TestLevelBtn; wait 1; touch 6; show");
        Assert.Equal("调试", game.Text("Mixture/DebugBtn", 0));
        Assert.Equal("AUTO : ON", game.Text("Mixture/AutoBtn", 1));
        Assert.Equal("2", game.Text("Cell2/LevelBG/LevelTxt", 1)); // the two level-1 hammers merged
        Assert.False(game.Shows("Cell1/LevelBG/LevelTxt", 1));
        Assert.Equal("第4关", game.Text("PlayBtn/LevelTxt", 2));
        // "x" is not a number, so the item input is refused with this tip.
        Assert.Equal("请检查输入的值！", game.Tip(2));
        Assert.Equal("100", game.Text("Gem/GemTxt", 2));
        Assert.Equal("AUTO : OFF", game.Text("Mixture/AutoBtn", 2));
        // Row gives the store's list row for level 1 on screen 3.
        Assert.Contains("GoldPerSecondTxt: 6/秒", game.Row("Lv.1:", 3)); // 2 a second times gold speed 3
        Assert.Equal("第4关", game.Text("RoundHUD/LevelTxt"));
        Assert.Equal("2,280C", game.Text("AddBreakGlodEffect/GlodTxt")); // a tool past level 50 breaks as the level-50 tool
        Assert.Equal(4, game.Int("CurLevelKey"));
        Assert.Equal(100, game.Int("GemSaveKey"));
    }

    /// <summary>
    /// Log holds standard error, where the platform calls are printed with [vivo] and [vibrator]
    /// tags.
    /// </summary>
    [Fact]
    public void AndroidStartsVivoSdkVibratesOnHitsAndBackKeyExits()
    {
        var game = GamePlayer.Returning().Play("wait 3; click CloseBtn; click PlayBtn; wait 1; touch 6; show");
        Assert.Contains("[vivo] init", game.Log);
        Assert.Contains("[vivo] requestPermissionIfNecessary", game.Log);
        Assert.Contains("[vivo] login", game.Log);
        Assert.Contains("[vibrator]", game.Log);

        // A second Play relaunches the game with the prefs saved by the first run and replaces
        // Output and Log, so the first run's checks must come before it.
        game.Play("wait 3; key Escape; show");
        Assert.Contains("[vivo] exit dialog", game.Log);
        Assert.Empty(game.Screens); // the confirmed exit dialog quit the game
    }

    /// <summary>
    /// GamePlayer handles "away 61" by sleeping 61 real seconds in the test process without sending
    /// it to the game, so this test runs for over a minute.
    /// </summary>
    [Fact]
    public void PauseKeepsOfflineTimeAndResumeAfterAMinuteShowsOfflinePopup()
    {
        // Away a minute between pause and resume: the offline popup; a quick pause and resume: none.
        var game = GamePlayer.Returning().Play(
            "wait 3; click CloseBtn; wait 2; pause; away 61; resume; wait 1; show; click CloseBtn; wait 2; pause; resume; wait 1; show");
        Assert.Equal("离线收益", game.Text("GameOfflinePopup/Title", 0));
        // The pattern accepts 60 to 69 seconds to allow for the time spent around the pause and
        // resume.
        Assert.Matches("离线时间 01分0[0-9]秒", game.Text("GameOfflinePopup/OfflineTime", 0));
        Assert.False(game.Shows("GameOfflinePopup/Title"));
    }

    [Fact]
    public void KeyCSavesTransparentPng()
    {
        var game = GamePlayer.Returning().Play("wait 3; click CloseBtn; key C; wait 1");
        // The game writes capture.png into the work directory that GamePlayer made the game's
        // working directory.
        var png = File.ReadAllBytes(Path.Combine(game.WorkDir, "capture.png"));
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png[..8]);
        Assert.Equal("IHDR", System.Text.Encoding.ASCII.GetString(png, 12, 4));
        // IHDR data starts at byte 16: width and height take 8 bytes and bit depth takes 1, so the
        // colour type is byte 25.
        Assert.Equal(6, png[25]); // colour type: RGBA
        // The chunk after IHDR begins at byte 33, since 16 + 13 data bytes + 4 CRC bytes = 33. Its
        // length is read big-endian, its type sits at 37 and its data starts at 41.
        int length = png[33] << 24 | png[34] << 16 | png[35] << 8 | png[36];
        Assert.Equal("IDAT", System.Text.Encoding.ASCII.GetString(png, 37, 4));
        using var rows = new ZLibStream(new MemoryStream(png, 41, length), CompressionMode.Decompress);
        var firstPixel = new byte[5];
        // A decoded row begins with one filter byte followed by R, G, B and A. For the top-left
        // pixel, every filter type predicts from zeros, so these bytes come through unchanged.
        rows.ReadExactly(firstPixel);
        Assert.Equal(0, firstPixel[4]); // alpha of the top-left pixel
    }

    /// <summary>
    /// The cases are 2340/1080 ≈ 2.17, which is taller than 16:9; 1920/1080 ≈ 1.78, which is 16:9;
    /// and 1920/1440 ≈ 1.33, which is 4:3.
    /// </summary>
    [Theory]
    [InlineData("1080x2340", "Ratio_169_Exceed")]
    [InlineData("1080x1920", "Ratio_169")]
    [InlineData("1440x1920", "Ratio_43")]
    public void LayoutAdaptsToScreenRatioAndBoardStillMerges(string screen, string ratio)
    {
        var game = GamePlayer.Returning().Play("wait 3; click CloseBtn; wait 1; drag Cell1 Cell2; wait 1; show", screen);
        // The trailing newline keeps "Ratio_169" from also matching the line "Ratio_169_Exceed".
        Assert.Contains("ratio : " + ratio + "\n", game.Log);
        Assert.Equal("2", game.Text("Cell2/LevelBG/LevelTxt"));
    }
}
