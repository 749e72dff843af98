/*
 * Shows a newly unlocked tool's icon, level, name, description and gold figures, grows the icon
 * in, and plays confetti, rise particles and an unlock sound. Create loads the prefab and then
 * calls InitData, which also wires both buttons. The OK button selects the tool's level and
 * closes. The video button, when an ad is ready, grants 50 gems after a successful rewarded video,
 * selects the level, and closes only once the gem fly effect finishes. Both paths invoke
 * OnPopupClose after closing.
 */
using Zalvivia;
using System;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class GameUnlockToolPopup : GamePopupBase
{
    [SerializeField]
    private GameUINormalButton m_OKBtn;
    [SerializeField]
    private GameUINormalButton m_RVBtn;
    [SerializeField]
    private Image m_Icon;
    [SerializeField]
    private Text m_NameTxt;
    [SerializeField]
    private Text m_IntroductionTxt;
    [SerializeField]
    private Text m_BreakGlodTxt;
    [SerializeField]
    private Text m_SecondGlodTxt;
    [SerializeField]
    private ParticleSystem m_ConfettiParticle;
    [SerializeField]
    private ParticleSystem m_RaiseParticle;

    /// <summary>
    /// Invoked after the popup closes through either button; it may be left null.
    /// </summary>
    public Action OnPopupClose;
    private ToolItemBaseData m_ToolData;

    public static GameUnlockToolPopup Create(Transform parent, ToolItemBaseData toolData)
    {
        GameUnlockToolPopup unlockTool = GameLoadTool.Instantiate<GameUnlockToolPopup>("store/GameUnlockToolPopup", parent, GameLoadTool.TransStayOption.Non);
        unlockTool.InitData(toolData);
        return unlockTool;
    }

    void InitData(ToolItemBaseData toolData)
    {
        this.m_ToolData = toolData;
        this.m_Icon.sprite = Resources.Load<Sprite>(this.m_ToolData.IconPath);
        this.m_NameTxt.text = string.Format("Lv.{0} {1}", this.m_ToolData.ToolLevel, this.m_ToolData.ToolName);
        this.m_IntroductionTxt.text = this.m_ToolData.Description;
        // BreakOnceGlod and GoldPerSecond are held as strings and parsed to BigInteger, so values
        // past the long range still display; BigInteger.Parse throws on text that is not a number.
        this.m_BreakGlodTxt.text = GameData.Instantiate.GetNumStr(BigInteger.Parse(this.m_ToolData.BreakOnceGlod));
        var str = GameData.Instantiate.GetNumStr(BigInteger.Parse(this.m_ToolData.GoldPerSecond));
        this.m_SecondGlodTxt.text = string.Format("{0}/秒", str);
        this.m_OKBtn.OnUINormalBtnClick = this.OnOKBtnClick;
        this.m_RVBtn.OnUINormalBtnClick = this.OnRVBtnClick;
        // Starting from zero scale lets the tween grow the icon to full size over 0.3 seconds, and
        // easeOutBack overshoots slightly before it settles.
        this.m_Icon.transform.localScale = UnityEngine.Vector3.zero;
        LeanTween.scale(this.m_Icon.gameObject, UnityEngine.Vector3.one,0.3f).setEase(LeanTweenType.easeOutBack);
        m_ConfettiParticle.Play();
        m_RaiseParticle.Play();
        GameAudioManager.Instantiate.PlaySfx(GameSoundData.Instantiate.Common_Unlock);

    }

    void OnOKBtnClick()
    {
        GameToolRecordData.Instantiate.CurSelectToolLevel = this.m_ToolData.ToolLevel;
        this.OnCloseButtonClick();
        if (this.OnPopupClose != null)
            this.OnPopupClose();
    }

    /// <summary>
    /// Start point of the gem fly effect, which travels to the gem counter in the HUD.
    /// </summary>
    [SerializeField]
    private Transform m_GemIconTran;
    void OnRVBtnClick()
    {
        // When no video is ready, only a tip is shown and nothing is granted.
        if (GameAdsControl.Instantiate.RVIsReady)
        {
            GameAdsControl.Instantiate.ShowRV("解锁物品界面看视频加宝石", (success) =>
            {
                if (success)
                {
                    // Gems are added before the effect starts, so the stored total is already
                    // updated while the icons fly.
                    GameGemRecordData.Instantiate.AddGem(50);
                    GameToolRecordData.Instantiate.CurSelectToolLevel = m_ToolData.ToolLevel;
                    var gameGemMulitEffect = GameGemMulitEffect.Create(transform, m_GemIconTran.position, GamePopupParent.Instantiate.GemView.IconPos, MoneyType.Gem);
                    // Closing waits for the effect to finish, so the popup stays on screen during
                    // the animation.
                    gameGemMulitEffect.OnMuiltEffectFinished = () =>
                    {
                        OnCloseButtonClick();
                        if (OnPopupClose != null)
                            OnPopupClose();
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
}
