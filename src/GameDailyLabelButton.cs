// 日常标签按钮
public class GameDailyLabelButton : GameLabelButton
{
    protected override void Init()
    {
        // Syncs the red point now, then follows daily-task change events.
        base.Init();
        OnRedPointChange();
        GameActionLibrary.OnChangeDailyLabelRedPoint += OnRedPointChange;
    }

    private void OnDestroy()
    {
        GameActionLibrary.OnChangeDailyLabelRedPoint -= OnRedPointChange;
    }
    private void OnRedPointChange()
    {
        // The red point follows whether any daily task can be claimed.
        SetRedPoint(GameGLDData.Instantiate.TaskDatas.HaveDialyTaskReceive);
    }

}
