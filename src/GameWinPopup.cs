/*
 * Ends a level. Init advances the level counter, counts the daily level, logs analytics, and shows
 * the gold and gem earned this level. Receive pays those amounts once, and the video button pays
 * them doubled after a successful rewarded video. Each payout starts fly effects toward the HUD
 * counters. The finish of the gold effect closes the popup, which hands play back through
 * GameControl. The m_PopupClose flag, shared by all handlers, blocks further clicks once closing
 * has begun.
 */
using Zalvivia;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class GameWinPopup : GamePopupBase
{
    [SerializeField]
    private GameUINormalButton m_RVBtn;
    [SerializeField]
    private GameUINormalButton m_ReceiveBtn;
    [SerializeField]
    private ParticleSystem m_ParticleSystem;
    [SerializeField]
    private Text m_GlodTxt;
    [SerializeField]
    private Text m_GemTxt;

    /// <summary>
    /// Found in the scene during Init; its ReturnMixtureGame is called when the popup closes.
    /// </summary>
    private GameControl m_GameControl;

    public static GameWinPopup Create(Transform parent)
    {
        var winPopup = GameLoadTool.Instantiate<GameWinPopup>("Win/GameWinPopup", parent, GameLoadTool.TransStayOption.Non);
        winPopup.Init();
        return winPopup;
    }

    protected override void Init()
    {
        base.Init();
        GamePopupParent.Instantiate.TopHud = true;
        // CurLevel is checked before the increment, so the tutorial event fires when the first
        // level is finished.
        if (GameRecordData.Instantiate.CurLevel == 1)
        {
            GameTalkingDataControl.TrackTutorialEvent("新手引导-完成第一关");
        }
        GameTalkingDataControl.TrackPlayMiniGameSuccessEvent();
        // Runs on every Create, so each win popup shown advances the level by one.
        GameRecordData.Instantiate.CurLevel++;
        GameTaskRecordData.Instantiate.DialyLevelCount++;

        // These texts show the base amounts; a doubled payout does not change them.
        this.m_GlodTxt.text = GameData.Instantiate.GetNumStr(GameGlodRecordData.Instantiate.BreakGlod);
        this.m_GemTxt.text = GameData.Instantiate.GetNumStr(GameGemRecordData.Instantiate.BreakGem);
        this.m_GameControl = FindObjectOfType<GameControl>();

        this.m_RVBtn.OnUINormalBtnClick = this.OnRVBtnClick;
        this.m_ReceiveBtn.OnUINormalBtnClick = this.OnReceiveBtnClick;
        m_ParticleSystem.Play();
    }

    void OnRVBtnClick()
    {
        if (m_PopupClose)
            return;
        if (GameAdsControl.Instantiate.RVIsReady)
        {
            GameAdsControl.Instantiate.ShowRV("胜利界面看视频双倍领取", (success) =>
            {
                if (success)
                {
                    SetGlodAndGem(2);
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

    void OnReceiveBtnClick()
    {
        if (m_PopupClose)
            return;
        SetGlodAndGem();
    }

    [SerializeField]
    private Transform m_GemIconTran;
    [SerializeField]
    private Transform m_GlodIconTran;
    private bool m_PopupClose;
    private bool m_Received;

    /// <summary>
    /// multiple is 1 for Receive and 2 after a video; for example, BreakGlod 300 with multiple 2
    /// adds 600 gold.
    /// </summary>
    void SetGlodAndGem(int multiple = 1)
    {
        // Paid once; a second Receive or video during the gold fly effect pays nothing more.
        if (m_Received)
            return;
        m_Received = true;
        GameGlodRecordData.Instantiate.AddGlod(GameGlodRecordData.Instantiate.BreakGlod * multiple);
        GameGemRecordData.Instantiate.AddGem(GameGemRecordData.Instantiate.BreakGem * multiple);

        // The gem effect is skipped when the level earned no gems. The gold effect always runs,
        // because its completion is what closes the popup.
        if (GameGemRecordData.Instantiate.BreakGem != 0)
            GameGemMulitEffect.Create(this.transform, this.m_GemIconTran.position, GamePopupParent.Instantiate.GemView.IconPos, MoneyType.Gem);
        GameGemMulitEffect.Create(this.transform, this.m_GlodIconTran.position, GamePopupParent.Instantiate.GlodView.IconPos, MoneyType.Glod).OnMuiltEffectFinished = ()=>
        {
            OnCloseButtonClick();
        };
    }

    protected override void OnCloseButtonClick()   ///不屏蔽会和金币爆炸，金币输出回调冲突造成永久关弹窗
    {
        if (m_PopupClose)
            return;
        // Set before anything else, so a repeated call returns at the guard above.
        m_PopupClose = true;
        m_GameControl.ReturnMixtureGame();
        base.OnCloseButtonClick();
    }
}
