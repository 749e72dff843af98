/*
 * Offline earnings popup. Init formats the time away and computes a base reward from the capped
 * offline seconds. The player claims it once: times three after a successful rewarded video, times
 * two for 100 gems, or times one through the close button. Every claim goes through SetGlod, which
 * adds the gold and plays a flying effect to the gold view, and only then fires
 * OnOfflinePopupClose and closes.
 */
using System;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;
using Zalvivia;

public class GameOfflinePopup : GamePopupBase
{
    [SerializeField]
    private GameUINormalButton m_RVBtn;

    [SerializeField]
    private GameUINormalButton m_GemBtn;

    public Action OnOfflinePopupClose;

    private BigInteger m_Glod;

    private bool m_Received;

    [SerializeField]
    private Text m_GlodTxt;
    [SerializeField]
    private Text m_OfflineTime;

    [SerializeField]
    private Transform m_GlodIconTran;

    public static GameOfflinePopup Create(Transform parent, TimeSpan time)
    {
        GameOfflinePopup offlinePopup =
            GameLoadTool.Instantiate<GameOfflinePopup>("Offline/GameOfflinePopup", parent, GameLoadTool.TransStayOption.Non);
        offlinePopup.Init(time);

        return offlinePopup;
    }

    protected void Init(TimeSpan time)
    {
        base.Init();

        // The unit pair follows the length of the absence. At 1 day 23 h, TotalHours is 47, so the
        // hours branch still applies and shows 47 and 00. D2 pads each number to two digits.
        if (time.TotalDays >= 2)
        {
            m_OfflineTime.text = string.Format("离线时间 {0:D2}天{1:D2}小时", (int)time.TotalDays, time.Hours);
        }
        else if (time.TotalHours >= 1)
        {
            m_OfflineTime.text = string.Format("离线时间 {0:D2}时{1:D2}分", (int)time.TotalHours, time.Minutes);
        }
        else
        {
            m_OfflineTime.text = string.Format("离线时间 {0:D2}分{1:D2}秒", (int)time.TotalMinutes, time.Seconds);
        }

        // Reward seconds are capped at SHOW_OFFLINE_LIMIT_MAX_TIME times 60.
        var offlineTime = time.TotalSeconds > GameConfigData.SHOW_OFFLINE_LIMIT_MAX_TIME * 60 ? GameConfigData.SHOW_OFFLINE_LIMIT_MAX_TIME * 60 : (int)time.TotalSeconds;

        // Pays half the MinSpeedGlod rate per second: 3600 capped seconds at a rate of 10 give
        // 18000.
        m_Glod = offlineTime * GameGlodRecordData.Instantiate.MinSpeedGlod / 2;

        m_GlodTxt.text = GameData.Instantiate.GetNumStr(m_Glod);

        m_RVBtn.OnUINormalBtnClick = OnRVBtnClick;
        m_GemBtn.OnUINormalBtnClick = OnGemBtnClick;
    }

    private void OnRVBtnClick()
    {
        if (GameAdsControl.Instantiate.RVIsReady)
        {
            GameAdsControl.Instantiate.ShowRV("看视频获得三倍离线收益", (success) =>
            {
                if (success)
                {
                   SetGlod(3);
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
    }

    private void OnGemBtnClick()
    {
        if (m_Received) return;
        // The 100 gems are spent before the doubled reward is paid.
        if (GameGemRecordData.Instantiate.Gem >= 100)
        {
            GameGemRecordData.Instantiate.RecordGem(100);

            SetGlod(2);
        }
        else
        {
            GameTipManage.Instantiate.CreateTipPopup("宝石不足");
        }
    }

    /// <summary>
    /// multiple scales the stored base reward. Closing goes through base.OnCloseButtonClick, so the
    /// override below does not pay out again.
    /// </summary>
    private void SetGlod(int multiple = 1)
    {
        // The reward is paid once; taps during the flying effect pay nothing more.
        if (m_Received) return;
        m_Received = true;
        GameGlodRecordData.Instantiate.AddGlod(m_Glod * multiple);

        GameGemMulitEffect.Create(transform, m_GlodIconTran.position, GamePopupParent.Instantiate.GlodView.IconPos,
            MoneyType.Glod, "").OnMuiltEffectFinished = () =>
            {
                if (OnOfflinePopupClose != null)
                {
                    OnOfflinePopupClose();
                }

                base.OnCloseButtonClick();
            };
    }

    /// <summary>
    /// Closing without a choice still pays the base reward.
    /// </summary>
    protected override void OnCloseButtonClick()
    {
        SetGlod(1);
    }
}
