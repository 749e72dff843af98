// 签到标签按钮
public class GameCheckInLabelButton : GameLabelButton
{
    /// <summary>
    /// Sets the red point from current data first, then listens for check-in changes.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        OnRedPointChange();
        GameActionLibrary.OnChangeCheckInLabelRedPoint += OnRedPointChange;
    }

    private void OnDestroy()
    {
        GameActionLibrary.OnChangeCheckInLabelRedPoint -= OnRedPointChange;
    }

    private void OnRedPointChange()
    {
        // The red point shows while today's check-in reward is unclaimed.
        SetRedPoint(GameTaskRecordData.Instantiate.CurDialyGot == 0);
    }

}
