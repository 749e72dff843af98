/// <summary>Rules under the round and the board: number display, prices, merges, offline pay, unlocks, level draw.</summary>
public class RuleTests
{
    static string Cell(int i) => BoardTests.Cell(i);

    [Fact]
    public void BigAmountsShowCutAtTheSecondCommaWithAUnit()
    {
        // Commas and units whatever the device language (here German).
        var game = GamePlayer.Returning(2, new() { ["GlodSaveKey"] = "1234567890", ["GetLevel1CurGlodKey"] = "12345678" }).Play("wait 3; show", language: "de_DE");
        // 1,234,567,890 keeps its first two comma groups, 1,234, and the two dropped groups give
        // M; 12,345,678 drops one group and gets K.
        Assert.Equal("1,234M", game.Text("TopHUD/Glod/GlodTxt"));
        Assert.Equal("12,345K", game.Text("GenerateBtn/GoldTxt"));
    }

    [Fact]
    public void StoreGemButtonBuysAndRaisesThatLevelsGemPriceByItsStep()
    {
        // At top level 6 the store sells levels 3 and 4 for gems; level 4 costs 16, one more after each buy.
        var game = GamePlayer.Returning(2, new() { ["CurToolMaxLevelKey"] = 6, ["GemSaveKey"] = 100 })
            .Play(BoardTests.Board + "click StoreBtn; show; click GemBuyBtn; show");
        // Index 0 reads the first shown screen, before the buy; the last screen shows the raised
        // price.
        Assert.Equal("16", game.Text("GemBuyBtn/GemTxt", 0));
        Assert.Equal("17", game.Text("GemBuyBtn/GemTxt"));
        Assert.Equal("4", game.Text(Cell(3)));
        // 100 gems less the price of 16 paid before the rise.
        Assert.Equal("84", game.Text("TopHUD/Gem/GemTxt"));
        // The raised price is saved, so it survives a restart.
        Assert.Equal(17, game.Int("GetLevel4CurGemKey"));
    }

    [Fact]
    public void MergeBelowTheTopLevelOpensNoPopupAndLevel50NeverMerges()
    {
        var game = GamePlayer.Returning(2, new()
        {
            ["CurToolMaxLevelKey"] = 50, ["CurToolViewLeve1lKey"] = 50, ["CurToolViewLeve2lKey"] = 50,
            ["CurToolViewLeve3lKey"] = 1, ["CurToolViewLeve4lKey"] = 1,
        }).Play(BoardTests.Board + "drag Cell3 Cell4; wait 1; drag Cell1 Cell2; wait 1; show");
        // Two level-1 tools in cells 3 and 4 merge into a level-2 tool in the drop cell; cell 3
        // empties.
        Assert.Equal("2", game.Text(Cell(4)));
        Assert.False(game.Shows(Cell(3)));
        Assert.False(game.Shows("GameUnlockToolPopup/NameTxt"));
        Assert.Equal("50", game.Text(Cell(1)));
        Assert.Equal("50", game.Text(Cell(2)));
        // Only the first merge is counted; the two level-50 tools stay where they were.
        Assert.Equal(1, game.Int("GameMixHummerCountSaveKey"));
        Assert.Equal(50, game.Int("CurToolMaxLevelKey"));
    }

    [Fact]
    public void OfflinePayIsHalfTheRatePerSecondForAtMost120Minutes()
    {
        // Away 3 hours with 4 gold a second: 7200 s * 4 / 2.
        var game = GamePlayer.Returning(2, new() { ["OfflineTimeSaveKey"] = DateTime.UtcNow.AddHours(-3).ToString() })
            .Play("wait 3; show; click CloseBtn; wait 2; show");
        // The popup shows the full three hours away although pay stops at 120 minutes.
        Assert.Equal("离线时间 03时00分", game.Text("GameOfflinePopup/OfflineTime", 0));
        Assert.Equal("14,400", game.Text("GameOfflinePopup/GlodTxt", 0));
        // Closing the popup adds the 14,400 to the balance, which held 50,000 before.
        Assert.Equal("64,400", game.Text("TopHUD/Glod/GlodTxt"));
    }

    [Fact]
    public void BoardCellsOpenBelowTopLevelPlusFour()
    {
        var game = GamePlayer.Returning(2, new() { ["CurToolMaxLevelKey"] = 8, ["CurToolViewLeve11lKey"] = 1, ["CurToolViewLeve12lKey"] = 1 })
            .Play("wait 3; show");
        // Top level 8 plus 4 is 12: cell 11 opens, cell 12 stays shut though a tool is saved
        // there.
        Assert.Equal("1", game.Text(Cell(11)));
        Assert.False(game.Shows(Cell(12)));
    }

    [Fact]
    public void LevelWithoutFileDrawsASameRemainderLevelAndUnlocksNoItem()
    {
        // Level 5 draws a reward level (50, 55 ... 95); no break item unlocks at level 5.
        var game = GamePlayer.Returning(5).Play(RoundTests.Play + "show; touch 20; show");
        Assert.Contains("music: bg/Fun_In_The_Sun", game.Screens[0]);
        // The HUD keeps the played level's number, not the drawn one.
        Assert.Equal("第5关", game.Text("RoundHUD/LevelTxt", 0));
        // The round earned break gems.
        Assert.True(RoundTests.Num(game.Text("RoundHUD/BreakGemTxt")) > 0);
        Assert.Equal("胜利", game.Text("GameWinPopup/Title"));
        Assert.DoesNotContain("GameUnlockItemPopup", game.Output);
        // The unlocked item id stays at 1.
        Assert.Equal(1, game.Int("CurUnlockItemIdKey", 1));
    }

    [Fact]
    public void WinShowsNoPopupForAnItemAlreadyUnlocked()
    {
        // A saved unlocked item id of 2 covers the item that winning level 2 would unlock.
        var game = GamePlayer.Returning(2, new() { ["CurUnlockItemIdKey"] = 2 }).Play(RoundTests.Play + "touch 20; show");
        Assert.Equal("胜利", game.Text("GameWinPopup/Title"));
        Assert.DoesNotContain("GameUnlockItemPopup", game.Output);
    }
}
