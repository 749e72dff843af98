/*
 * Shows the check-in calendar and pays the current day's reward. Init binds one GameDialyView per
 * day entry. UpdateStatus toggles the claim buttons from CurDialyGot and then refreshes every day
 * cell. The plain claim pays the day's Gem value; the video claim pays three times that after a
 * successful ad. Both set CurDialyGot to 1 before playing the gem fly effect.
 */
using System.Collections.Generic;
using UnityEngine;

// 任务条目
public class GameDialyTaskView : MonoBehaviour
{
    /// <summary>
    /// Check-in definition whose list of day entries drives the cells.
    /// </summary>
    private DialyData m_DialyData;

    [SerializeField]
    private List<GameDialyView> m_DialyViews;
    [SerializeField]
    private GameUINormalButton m_ReceiveBtn;
    [SerializeField]
    private GameObject m_NoReceiveObj;
    [SerializeField]
    private GameUINormalButton m_RVBtn;

    public static GameDialyTaskView Create(Transform parent, DialyData datas)
    {
        GameDialyTaskView nView = GameLoadTool.Instantiate<GameDialyTaskView>("Task/GameDialyTaskView", parent);
        nView.Init(datas);
        return nView;
    }

    private void Init(DialyData datas)
    {
        m_DialyData = datas;
        m_ReceiveBtn.OnUINormalBtnClick = OnReceiveBtnClick;
        m_RVBtn.OnUINormalBtnClick = OnRVBtnClick;

        // Cells and day entries are paired by index, so m_DialyViews needs at least as many cells
        // as there are entries.
        for (int i = 0; i < m_DialyData.m_DialyDatas.Count; i++)
        {
            m_DialyViews[i].Init(m_DialyData.m_DialyDatas[i]);
        }

        UpdateStatus();
    }

    private void OnReceiveBtnClick()
    {
        // The reward comes from the entry for CurDialyCount, the current check-in day.
        int nGemCount = GameGLDData.Instantiate.DialyDatas.GetDialyData(GameTaskRecordData.Instantiate.CurDialyCount).Gem;

        GameGemRecordData.Instantiate.AddGem(nGemCount);

        GameTaskRecordData.Instantiate.CurDialyGot = 1;
        // Both claim buttons hide at once, so a second tap during the gem effect pays nothing.
        UpdateStatus();

        // CurDialyCount is 1-based, so on day 3 the effect starts from cell index 2.
        GameGemMulitEffect nEffect = GameGemMulitEffect.Create(GamePopupParent.Instantiate.transform, m_DialyViews[GameTaskRecordData.Instantiate.CurDialyCount - 1].transform.position,
            GamePopupParent.Instantiate.GemView.IconPos, MoneyType.Gem, "");
        nEffect.OnMuiltEffectFinished = () =>
        {
            UpdateStatus();
        };
    }

    private void OnRVBtnClick()
    {
        // Without a ready ad, a tip is shown and nothing is paid.
        if (GameAdsControl.Instantiate.RVIsReady)
        {
            GameAdsControl.Instantiate.ShowRV("胜利界面看视频双倍领取", (bool success) =>
            {
                if (success)
                {
                    int nGemCount = GameGLDData.Instantiate.DialyDatas.GetDialyData(GameTaskRecordData.Instantiate.CurDialyCount).Gem;

                    // The video claim pays three times the day's gems: a day worth 20 adds 60.
                    GameGemRecordData.Instantiate.AddGem(nGemCount * 3);

                    GameTaskRecordData.Instantiate.CurDialyGot = 1;
                    UpdateStatus();

                    GameGemMulitEffect nEffect = GameGemMulitEffect.Create(GamePopupParent.Instantiate.transform, m_DialyViews[GameTaskRecordData.Instantiate.CurDialyCount - 1].transform.position,
                        GamePopupParent.Instantiate.GemView.IconPos, MoneyType.Gem, "");
                    nEffect.OnMuiltEffectFinished = () =>
                    {
                        UpdateStatus();
                    };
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

    /// <summary>
    /// CurDialyGot 0 means today is unclaimed, so both claim buttons show; any other value shows
    /// only the claimed marker.
    /// </summary>
    public void UpdateStatus()
    {
        if (GameTaskRecordData.Instantiate.CurDialyGot == 0)
        {
            m_ReceiveBtn.gameObject.SetActive(true);
            m_RVBtn.gameObject.SetActive(true);
            m_NoReceiveObj.SetActive(false);
        }
        else
        {
            m_ReceiveBtn.gameObject.SetActive(false);
            m_RVBtn.gameObject.SetActive(false);
            m_NoReceiveObj.SetActive(true);
        }

        foreach (GameDialyView nDialyView in m_DialyViews)
        {
            nDialyView.UpdateStatus();
        }
    }
}
