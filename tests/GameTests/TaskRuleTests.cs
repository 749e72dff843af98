using System.Text.Json.Nodes;

/// <summary>Rules under jobs 10, 11 and 15: task and achievement statuses, the check-in streak,
/// the tutorial's step order, the store's refused purchases.</summary>
public class TaskRuleTests
{
    [Fact]
    public void MergeCompletesDailyTaskAndAchievementStage_ReceivingOpensNextStage()
    {
        var game = GamePlayer.Returning(2, new JsonObject { ["GameMixCountSaveKey"] = 9, ["DialyMixCountSaveKey"] = 4, ["CurDialyGotStrSaveKey"] = 1 }).Play(
            "wait 3; click CloseBtn; wait 2; show; drag Cell1 Cell2; wait 1; click OKBtn; show; click TaskBtn; " +
            "click DailyTab/RedPoint; click AchievementTab/RedPoint; click AchievementTab; show; click ReceiveBtn; click ReceiveBtn; wait 2; " +
            "click DailyTab; click AchievementTab; show; click DailyTab; show; click ReceiveBtn; click ReceiveBtn; wait 2; show; " +
            "click Tabs/DailyTab/RedPoint; click Tabs/AchievementTab/RedPoint; click CloseBtn; show");
        Assert.False(game.Shows("TaskBtn/RedPoint", 0));
        Assert.Equal("!", game.Text("TaskBtn/RedPoint", 1));
        Assert.True(game.Seen("DailyTab/RedPoint"));
        Assert.True(game.Seen("AchievementTab/RedPoint"));
        // Only the first stage of each group is open; the mix stage is done at 10 merges.
        var mix = game.Row("累计合成锤子10次", 2);
        Assert.Contains("ConditionTxt: 10/10", mix);
        Assert.Contains("ReceiveBtn/Txt: 领取", mix);
        Assert.Equal(4, game.Count("GoBtn/Txt", 2));
        Assert.Equal(20, game.Count("NoStart", 2));
        // Received (a second tap pays nothing): the next stage opens counting from zero, the received one goes last.
        Assert.Contains("Received: 已领取", game.Row("累计合成锤子10次", 3));
        Assert.Contains("ConditionTxt: 0/50", game.Row("累计合成锤子50次", 3));
        Assert.Contains("GoBtn/Txt: 前往", game.Row("累计合成锤子50次", 3));
        Assert.EndsWith("累计合成锤子10次", game.Screens[3].Split('\n').Last(l => l.Contains("DescriptionTxt")));
        // The daily mix task was completed by the same merge.
        Assert.Contains("ConditionTxt: 5/5", game.Row("合成锤子5次", 4));
        Assert.Contains("ReceiveBtn/Txt: 领取", game.Row("合成锤子5次", 4));
        Assert.Contains("Received: 已领取", game.Row("合成锤子5次", 5));
        Assert.Equal("40", game.Text("Gem/GemTxt", 5));
        Assert.False(game.Seen("Tabs/DailyTab/RedPoint"));
        Assert.False(game.Seen("Tabs/AchievementTab/RedPoint"));
        Assert.False(game.Shows("TaskBtn/RedPoint"));
        Assert.Equal(2, game.Int("CurAchievementId6SaveKey"));
        Assert.Equal(0, game.Int("CurAchievementId7SaveKey", 3));
        Assert.Equal(3, game.Int("CurAchievementId8SaveKey", 3));
        Assert.Equal(0, game.Int("GameMixCountSaveKey", -1));
        Assert.Equal(2, game.Int("CurDialyTaskId2SaveKey"));
    }

    [Fact]
    public void ReceivingTheLastStageOfAGroupPaysAndOpensNoFurtherStage()
    {
        var prefs = new JsonObject { ["GameLevelCountSaveKey"] = 200, ["CurAchievementId5SaveKey"] = 1, ["CurDialyGotStrSaveKey"] = 1 };
        for (int id = 1; id <= 4; id++) prefs[$"CurAchievementId{id}SaveKey"] = 2;
        var game = GamePlayer.Returning(2, prefs).Play("wait 3; click CloseBtn; wait 2; click TaskBtn; click AchievementTab; click ReceiveBtn; wait 2; show");
        Assert.Contains("Received: 已领取", game.Row("累计通关100次"));
        Assert.Equal(2, game.Int("CurAchievementId5SaveKey"));
        Assert.Equal(0, game.Int("GameLevelCountSaveKey", -1));
        Assert.Equal(200, game.Int("GemSaveKey"));
    }

    [Theory]
    [InlineData(7, 1, 1)] // day 7 claimed: the streak wraps to day 1
    [InlineData(3, 0, 3)] // day 3 missed: the same day again
    public void CheckInDayOnANewDay(int day, int claimed, int expected)
    {
        var game = GamePlayer.Returning(2, new JsonObject
        {
            ["CurDialyTimeStrSaveKey"] = DateTime.Today.AddDays(-1).ToString(),
            ["CurDialyCountStrSaveKey"] = day,
            ["CurDialyGotStrSaveKey"] = claimed,
            ["DialyMixCountSaveKey"] = 4,
        }).Play("wait 3; click CloseBtn; wait 2; show", language: "de_DE"); // the day saved reads in another device language
        Assert.Equal(0, game.Int("DialyMixCountSaveKey", -1)); // the new day resets the daily counters
        Assert.Equal("今天", game.Text($"Day{expected}/CurDay"));
        Assert.Equal(1, game.Count("/CurDay"));
        Assert.Equal(expected - 1, game.Count("/Received"));
        Assert.Equal(expected, game.Int("CurDialyCountStrSaveKey"));
    }

    [Fact]
    public void TutorialWrongDropSnapsBackAndKeepsStep()
    {
        var game = new GamePlayer(new JsonObject
        {
            ["CurLevelKey"] = 2, ["CurDialyTimeStrSaveKey"] = DateTime.Today.ToString(), ["CurTutorialStepKey"] = 1,
            ["CurToolMaxLevelKey"] = 2, ["CurToolViewLeve2lKey"] = 2, ["CurToolViewLeve3lKey"] = 1,
        }).Play("wait 3; drag Cell2 ToolArea; drag Cell1 Cell2; wait 1; show; drag Cell1 Cell3; wait 1; show");
        Assert.Equal("拖动锤子，把两把相同的锤子合成一把", game.Text("Tip1/Txt", 0));
        Assert.Equal("1", game.Text("Cell1/LevelBG/LevelTxt", 0)); // no swap
        Assert.Equal("2", game.Text("Cell2/LevelBG/LevelTxt", 0));
        Assert.False(game.Shows("Tip1/Txt"));
        Assert.Equal("把锤子拖到回收区，卖掉它", game.Text("Tip2/Txt")); // no new top level, so no unlock popup to wait for
        Assert.Equal("2", game.Text("Cell3/LevelBG/LevelTxt")); // the asked-for merge
        Assert.Equal(1, game.Int("CurSelectToolLevelKey", 1)); // not equipped
        Assert.Equal(2, game.Int("CurTutorialStepKey"));
    }

    [Fact]
    public void StoreRefusesGemBuyWithoutGemsAndAnyBuyWithoutFreeCell()
    {
        var prefs = new JsonObject { ["CurToolMaxLevelKey"] = 6 }; // cells 1 to 9 open, 9 left free
        for (int i = 3; i <= 8; i++) prefs[$"CurToolViewLeve{i}lKey"] = 1;
        var game = GamePlayer.Returning(2, prefs).Play(
            "wait 3; click CloseBtn; click StoreBtn; click GemBuyBtn; show; click GlodBuyBtn; show; click GlodBuyBtn; show");
        Assert.Equal("宝石不足！", game.Tip(0));
        Assert.Equal("购买成功！", game.Tip(1));
        Assert.Equal("没有空余格子！", game.Tip(2));
        Assert.Equal("2", game.Text("Cell9/LevelBG/LevelTxt"));
        Assert.Equal(0, game.Int("GemSaveKey"));
        Assert.Equal("687", game.Text("GlodBuyBtn/GlodTxt")); // one rise from 585: the refused buy spent nothing
    }
}
