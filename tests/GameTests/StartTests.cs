/// <summary>Job 1: start; job 3: the win popup after the first round.</summary>
public class StartTests
{
    [Fact]
    public void FirstLaunchPlaysLevelOneThenBoardWithDailyTasks()
    {
        // A fresh player with no saved prefs starts level 1; the first screen shows the start tip
        // and the second the win popup.
        var game = new GamePlayer().Play("wait 3; show; touch 12; wait 3; show; click ReceiveBtn; wait 2; show");
        Assert.Equal("按住屏幕开始", game.Text("StartTip", 0));
        Assert.Equal("胜利", game.Text("GameWinPopup/Title", 1));
        Assert.Equal("第2关", game.Text("PlayBtn/LevelTxt"));
        Assert.True(game.Shows("GameTaskPopup/Title"));
        // The win saves level 2.
        Assert.Equal(2, game.Int("CurLevelKey"));
    }
}
