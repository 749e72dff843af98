/*
 * Builds the popup from its Resources prefab with the transform reset, shows the tool's icon and a
 * "Lv.N name" label, and wires the video button. A rewarded video that succeeds ends in
 * Close(true), and the close button ends in Close(false). A failed video, or one that is not
 * ready, only shows a tip and leaves the popup open. Callers set OnPopupClose after Create,
 * because Init leaves it untouched.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers the hammer that could not be bought for a rewarded video; closes with true when the video
/// pays, false when closed.
/// </summary>
public class GameRewardToolPopup : GamePopupBase
{
    [SerializeField] private GameUINormalButton m_RVBtn;
    [SerializeField] private Image m_Icon;
    [SerializeField] private Text m_NameTxt;

    public Action<bool> OnPopupClose;

    public static GameRewardToolPopup Create(Transform parent, ToolItemBaseData toolData)
    {
        var popup = GameLoadTool.Instantiate<GameRewardToolPopup>("Store/GameRewardToolPopup", parent, GameLoadTool.TransStayOption.Non);
        popup.Init(toolData);
        return popup;
    }

    private void Init(ToolItemBaseData toolData)
    {
        base.Init();
        m_Icon.sprite = Resources.Load<Sprite>(toolData.IconPath);
        m_NameTxt.text = string.Format("Lv.{0} {1}", toolData.ToolLevel, toolData.ToolName);
        m_RVBtn.OnUINormalBtnClick = OnRVBtnClick;
    }

    private void OnRVBtnClick()
    {
        if (GameAdsControl.Instantiate.RVIsReady)
        {
            GameAdsControl.Instantiate.ShowRV("金币不足看视频得锤子", (success) =>
            {
                if (success)
                {
                    Close(true);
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
    /// Close calls base.OnCloseButtonClick directly rather than this override, so the callback runs
    /// once per close.
    /// </summary>
    protected override void OnCloseButtonClick()
    {
        Close(false);
    }

    private void Close(bool success)
    {
        base.OnCloseButtonClick();
        OnPopupClose?.Invoke(success);
    }
}
