/// <summary>Jobs 5-9 on the merge board: buy, drag (merge, move, swap), sell, equip, gold from the cells.</summary>
public class BoardTests
{
    /// <summary>Take the offline popup.</summary>
    internal const string Board = "wait 3; click CloseBtn; wait 2; ";
    /// <summary>
    /// Text matches a printed line by the end of its path, so Cell(3) finds the level label of cell
    /// 3. When Shows(Cell(i)) is false, that cell printed no level label on that screen.
    /// </summary>
    internal static string Cell(int i) => $"/Board/Cell{i}/LevelBG/LevelTxt";
    /// <summary>
    /// This shares the comma stripping of RoundTests, so "1,200" reads as 1200.
    /// </summary>
    static long Num(string text) => RoundTests.Num(text);

    /// <summary>
    /// There are five buys and a show after each, giving screens 0 to 4. The first four buys fill
    /// cells 1 to 4 in order, and the fifth finds no free cell.
    /// </summary>
    [Fact]
    public void GenerateButtonBuysIntoFreeCellsAtRisingPricesUntilNoCellIsFree()
    {
        // Empty board at top level 1: cells 1-4 open, no offline pay.
        var game = GamePlayer.Returning(2, new() { ["CurToolViewLeve1lKey"] = 0, ["CurToolViewLeve2lKey"] = 0 })
            .Play(Board + "click GenerateBtn; show; click GenerateBtn; show; click GenerateBtn; show; click GenerateBtn; show; click GenerateBtn; show");
        // Each buy adds price * 1000 / 5714, rounded half up: 300 -> 353 -> 415 -> 488 -> 573.
        string[] prices = { "353", "415", "488", "573" };
        // Screen i follows buy i+1. It shows the price of the next buy, level 1 in cell i+1 and
        // cell i+2 still empty, which proves each buy takes only the first free cell.
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(prices[i], game.Text("GenerateBtn/GoldTxt", i));
            Assert.Equal("1", game.Text(Cell(i + 1), i));
            Assert.False(game.Shows(Cell(i + 2), i));
        }
        // The refused fifth buy leaves the price at 573.
        Assert.Equal("没有空余格子！", game.Text("TipTxt"));
        Assert.Equal("573", game.Text("GenerateBtn/GoldTxt"));
        // Gold starts at 50000 and only four buys are paid: 50000 − (300 + 353 + 415 + 488) =
        // 48444. The refused buy costs nothing.
        Assert.Equal("48444", game.Str("GlodSaveKey"));
    }

    /// <summary>
    /// Screen 0 is the offline popup before it is closed. Screen 1 is the refused buy with the
    /// hammer offer, screen 2 is after the video button, and screen 3 is after the close.
    /// </summary>
    [Fact]
    public void TooLittleGoldRefusesTheBuyAndOffersTheHammerForAVideo()
    {
        // 10 gold plus about 240 offline pay stays under the price of 300.
        var game = GamePlayer.Returning(2, new() { ["GlodSaveKey"] = "10" })
            .Play("wait 3; show; click CloseBtn; wait 2; click GenerateBtn; show; click RVBtn; show; click CloseBtn; show");
        Assert.Equal("购买失败，金币不足", game.Text("TipTxt", 1));
        Assert.Equal("Lv.1 木锤", game.Text("GameRewardToolPopup/NameTxt", 1));
        Assert.Equal("视频播放失败", game.Text("TipTxt", 2));
        Assert.False(game.Shows("GameRewardToolPopup/NameTxt"));
        // Cells 1 and 2 keep their saved hammers, and no third hammer came from the refused buy or
        // the failed video.
        Assert.False(game.Shows(Cell(3)));
        Assert.Equal("300", game.Text("GenerateBtn/GoldTxt"));
        // The saved gold is the starting 10 plus the offline pay read from screen 0, so nothing
        // was spent.
        Assert.Equal(10 + Num(game.Text("GameOfflinePopup/GlodTxt", 0)), Num(game.Str("GlodSaveKey")));
    }

    /// <summary>
    /// The first drag fails because locked cell 5 is not found. Merging cell 1 onto cell 2 makes
    /// level 2, which opens cell 5. The level 2 then moves into the empty cell 5, and a bought
    /// level 1 dropped on it swaps places with it.
    /// </summary>
    [Fact]
    public void DraggingMergesToANewTopLevelOpeningACellThenMovesAndSwaps()
    {
        // Cells 1 and 2 hold level 1; at top level 1 cell 5 is still locked.
        var game = GamePlayer.Returning(2).Play(Board +
            "drag Cell1 Cell5; drag Cell1 Cell2; wait 1; show; click OKBtn; drag Cell2 Cell5; show; click GenerateBtn; drag Cell1 Cell5; show");
        // The player prints this when a drag target is not active.
        Assert.Contains("? no object Cell5", game.Output);
        Assert.Equal("2", game.Text(Cell(2), 0));
        Assert.False(game.Shows(Cell(1), 0));
        Assert.Equal("Lv.2 石锤", game.Text("GameUnlockToolPopup/NameTxt", 0));
        Assert.Equal("2", game.Text(Cell(5), 1));
        Assert.False(game.Shows(Cell(2), 1));
        // The new level 1 lands in cell 1; dropped on the level 2 in cell 5, the two change places.
        Assert.Equal("2", game.Text(Cell(1)));
        Assert.Equal("1", game.Text(Cell(5)));
        // The saved top level and the selected tool level both become 2. The cell keys store the
        // level each cell holds, with 0 for empty.
        Assert.Equal(2, game.Int("CurToolMaxLevelKey"));
        Assert.Equal(2, game.Int("CurSelectToolLevelKey"));
        Assert.Equal(2, game.Int("CurToolViewLeve1lKey"));
        Assert.Equal(1, game.Int("CurToolViewLeve5lKey"));
    }

    /// <summary>
    /// The balance on the last screen is exactly the sale price of 120 above the balance on screen
    /// 0.
    /// </summary>
    [Fact]
    public void DroppingOnTheRecycleAreaSellsTheHammer()
    {
        var game = GamePlayer.Returning(2).Play(Board + "show; drag Cell1 Recycle; wait 2; show");
        Assert.False(game.Shows(Cell(1)));
        Assert.Equal("1", game.Text(Cell(2)));
        Assert.Equal(Num(game.Text("TopHUD/Glod/GlodTxt", 0)) + 120, Num(game.Text("TopHUD/Glod/GlodTxt")));
        // Cell 1's key saves 0 once its hammer is sold.
        Assert.Equal(0, game.Int("CurToolViewLeve1lKey"));
    }

    /// <summary>
    /// Equipping leaves the hammer in its cell, as screen 0 shows, and saves its level as the
    /// selected tool.
    /// </summary>
    [Fact]
    public void DroppingOnTheToolAreaEquipsTheHammerThatTheRoundThenSwings()
    {
        var game = GamePlayer.Returning(2, new() { ["CurToolMaxLevelKey"] = 3, ["CurToolViewLeve3lKey"] = 3 })
            .Play(Board + "drag Cell3 ToolArea; show; click PlayBtn; wait 1; touch 1.5; show");
        Assert.Equal("3", game.Text(Cell(3), 0));
        Assert.Equal(3, game.Int("CurSelectToolLevelKey"));
        // Level 3 breaks for 180 a hit.
        Assert.Equal("180", game.Text("AddBreakGlodEffect/GlodTxt"));
        // The round total can only grow in steps of the level-3 hit pay.
        Assert.Equal(0, Num(game.Text("RoundHUD/BreakGlodTxt")) % 180);
        Assert.True(Num(game.Text("RoundHUD/BreakGlodTxt")) > 0);
    }

    /// <summary>
    /// Cell 1 holds level 3 and cell 2 keeps level 1, so the rate is 7 + 2 = 9 per second. Each
    /// timer pays its rate times its interval rounded down: 7 × 5.55 = 38.85 gives 38, and 2 × 5.85
    /// = 11.7 gives 11. Both pay once within the 6 s wait, adding 49.
    /// </summary>
    [Fact]
    public void CellsPayOnTheirTimerAndTheBoardShowsGoldPerSecond()
    {
        // Level 3 (7/s) pays every 5.55 s: 38; level 1 (2/s) every 5.85 s: 11.
        var game = GamePlayer.Returning(2, new() { ["CurToolMaxLevelKey"] = 3, ["CurToolViewLeve1lKey"] = 3 })
            .Play(Board + "show; wait 6; show");
        Assert.Equal("9/秒", game.Text("Mixture/MinSpeed"));
        Assert.Equal(Num(game.Text("TopHUD/Glod/GlodTxt", 0)) + 49, Num(game.Text("TopHUD/Glod/GlodTxt")));
    }
}
