/*
 * Failure popup with a five-second revive countdown. Init picks heart or rewarded-video revival
 * from the heart count. A LeanTween value tween drives the fill ring and the whole-second text,
 * reveals the restart button at 3 and restarts the game at 0. Revive, restart and timeout all end
 * in OnCloseButtonClick, and m_PopupClose turns every later click or close into a no-op.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvivia;
using System;


public class GameFailedPopup : GamePopupBase
{
    [SerializeField]
    private Text m_CutTimeTxt;
    [SerializeField]
    private Image m_FillImg;

    [SerializeField]
    private GameRevivalButton m_RevivalBtn;
    [SerializeField]
    private GameUINormalButton m_RestartBtn;

    private GameControl m_GameControl;

    private RevivalType m_RevivalType = RevivalType.Heart;

    /// <summary>
    /// Seconds shown; it changes only when the rounded-up tween value changes.
    /// </summary>
    private int m_CurTimeCut = 5;

    /// <summary>
    /// LeanTween id of the countdown, set to 0 once it has been cancelled.
    /// </summary>
    private int m_UniqueId;

    private bool m_PopupClose;

    public static GameFailedPopup Create(Transform parent)
    {
        GameFailedPopup failedPopup =
            GameLoadTool.Instantiate<GameFailedPopup>("Failed/GameFailedPopup", parent, GameLoadTool.TransStayOption.Non);
        failedPopup.Init();

        return failedPopup;
    }

    protected override void Init()
    {
        base.Init();

        // With no hearts left, revival falls back to a rewarded video.
        if (GameHeartRecordData.Instantiate.Heart <= 0)
        {
            m_RevivalType = RevivalType.RV;
        }

        m_RevivalBtn.SetStatus(m_RevivalType == RevivalType.Heart);

        m_GameControl = FindObjectOfType<GameControl>();
        m_RevivalBtn.OnUINormalBtnClick = OnRevivalBtnClick;
        m_RestartBtn.OnUINormalBtnClick = OnRestartBtnClick;

        m_CutTimeTxt.text = m_CurTimeCut.ToString();
        m_RestartBtn.gameObject.SetActive(false);
        // Counts from 5 down to 0 over 5 s. A value of 3.4 gives fill 0.68 and a Ceiling of 4. At
        // 2.9 the shown number becomes 3 and the restart button appears. At 0 the game restarts
        // and the popup closes.
        m_UniqueId = LeanTween.value(gameObject, 5, 0, 5).setOnUpdate((float value) =>
        {
            m_FillImg.fillAmount = value / 5;

            var cutTime = (int)Math.Ceiling(value);
            if (m_CurTimeCut != cutTime)
            {
                m_CurTimeCut = cutTime;

                m_CutTimeTxt.text = m_CurTimeCut.ToString();

                if (m_CurTimeCut == 3)
                {
                    m_RestartBtn.gameObject.SetActive(true);
                }
                else if (m_CurTimeCut == 0)
                {
                    m_GameControl.Restart();

                    OnCloseButtonClick();
                }
            }
        }).uniqueId;

        GameTalkingDataControl.TrackPlayMiniGameFailueEvent();
    }

    private void OnRevivalBtnClick()
    {
        // Clicks are ignored once the popup has started closing.
        if (m_PopupClose == true) return;

        switch (m_RevivalType)
        {
            case RevivalType.Heart:
                // This branch is chosen only when the heart count was above zero at Init;
                // RecordHeart(1) runs before Revival.
                GameHeartRecordData.Instantiate.RecordHeart(1);
                m_GameControl.Revival();

                OnCloseButtonClick();
                break;
            case RevivalType.RV:

                if (GameAdsControl.Instantiate.RVIsReady)
                {
                    // Revival and close happen only in the callback, when the video reports
                    // success. A failure shows a tip and leaves the popup open.
                    GameAdsControl.Instantiate.ShowRV("看视频复活", (success) =>
                    {
                        // A countdown that ran out during the video has already restarted the game.
                        if (m_PopupClose) return;
                        if (success)
                        {
                            m_GameControl.Revival();
                            OnCloseButtonClick();
                        }
                        else
                        {
                            GameTipManage.Instantiate.
                                CreateTipPopup("视频播放失败");
                        }
                    });
                }
                else
                {
                    GameTipManage.Instantiate.CreateTipPopup("视频加载中，请稍后");
                }

                break;
        }
    }

    private void OnRestartBtnClick()
    {


        if (m_PopupClose == true) return;

        // The countdown is cancelled first so that it cannot call Restart a second time when it
        // reaches 0.
        if (m_UniqueId != 0)
        {
            LeanTween.cancel(gameObject, m_UniqueId, false);
            m_UniqueId = 0;
        }

        m_GameControl.Restart();

        OnCloseButtonClick();
    }

    protected override void OnCloseButtonClick()
    {
        // The guard makes close run once, whichever path triggers it.
        if (m_PopupClose == true) return;

        m_PopupClose = true;

        // Every close cancels the countdown, so it cannot restart a revived game.
        if (m_UniqueId != 0)
        {
            LeanTween.cancel(gameObject, m_UniqueId, false);
            m_UniqueId = 0;
        }

        base.OnCloseButtonClick();
    }
}
