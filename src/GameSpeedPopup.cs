/*
 * Creates the popup and keeps the speed button it is given. A rewarded video that succeeds sets
 * the record's gold speed to 200 with a timer of 300, switches the button on and closes the popup.
 * A failure, or a video that is not ready, shows a tip and leaves the popup open.
 */
using UnityEngine;

/// <summary>
/// Offers double gold speed for a while for a rewarded video, and starts the speed button's
/// countdown.
/// </summary>
public class GameSpeedPopup : GamePopupBase
{
    private const int SpeedUpGlodSpeed = 200;
    private const float SpeedUpSeconds = 300;

    [SerializeField] private GameUINormalButton m_RVBtn;

    private GameMixtureSpeedButton m_SpeedButton;

    public static GameSpeedPopup Create(Transform parent, GameMixtureSpeedButton speedButton)
    {
        var popup = GameLoadTool.Instantiate<GameSpeedPopup>("Speed/GameSpeedPopup", parent, GameLoadTool.TransStayOption.Non);
        popup.Init(speedButton);
        return popup;
    }

    private void Init(GameMixtureSpeedButton speedButton)
    {
        base.Init();
        m_SpeedButton = speedButton;
        m_RVBtn.OnUINormalBtnClick = OnRVBtnClick;
    }

    private void OnRVBtnClick()
    {
        if (GameAdsControl.Instantiate.RVIsReady)
        {
            GameAdsControl.Instantiate.ShowRV("看视频金币加速", (success) =>
            {
                if (success)
                {
                    GameRecordData.Instantiate.GlodSpeed = SpeedUpGlodSpeed;
                    GameRecordData.Instantiate.GlodSpeedTime = SpeedUpSeconds;
                    m_SpeedButton.ChangeStatus(true);
                    // There is no override in this class, so this is the base popup's close.
                    OnCloseButtonClick();
                }
                else
                {
                    GameTipManage.Instantiate.CreateTipPopup("视频播放失败");
                }
            });
        }
        else
        {
            GameTipManage.Instantiate.CreateTipPopup("视频加载中，请稍后");
        }
    }
}
