/*
 * Init starts a round: it zeroes the broken gold and gems, sets speed to gear 1 with an empty
 * interval, shows the level, hides the play view, and refreshes the counters and progress. The
 * progress fill follows GameActionLibrary.OnCompleteRateUpdate for as long as the component
 * exists. AddGlod and AddGem raise the round's counters, spawn a floating add effect and refresh
 * the texts. ShowStartTip and ShowPlayView are coroutines that act at once and end without
 * waiting.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD of the smash round: level, hold-to-start tip, progress, gold and gems broken this round.
/// </summary>
public class GameUIControl : MonoBehaviour
{
    [SerializeField] private Text m_LevelTxt;
    [SerializeField] private GameObject m_StartTipObj;
    [SerializeField] private GameObject m_PlayViewObj;
    [SerializeField] private Image m_ProgressImg;
    [SerializeField] private Text m_BreakGlodTxt;
    [SerializeField] private Text m_BreakGemTxt;
    [SerializeField] private Transform m_AddEffectParent;

    private void Awake()
    {
        GameActionLibrary.OnCompleteRateUpdate += UpdateProgress;
    }

    private void OnDestroy()
    {
        // The event is static, so without this a destroyed HUD would stay subscribed.
        GameActionLibrary.OnCompleteRateUpdate -= UpdateProgress;
    }

    public void Init()
    {
        GameGlodRecordData.Instantiate.BreakGlod = 0;
        GameGemRecordData.Instantiate.BreakGem = 0;
        GameData.Instantiate.Speed = 1;
        GameData.Instantiate.IntervalSpeed = 0;
        m_LevelTxt.text = string.Format("第{0}关", GameRecordData.Instantiate.CurLevel);
        m_PlayViewObj.SetActive(false);
        UpdateBreakView();
        UpdateProgress();
    }

    private void UpdateProgress()
    {
        m_ProgressImg.fillAmount = GameLevelData.Instantiate.CompleteRate;
    }

    private void UpdateBreakView()
    {
        // Gold goes through GetNumStr, while gems print as a plain integer.
        m_BreakGlodTxt.text = GameData.Instantiate.GetNumStr(GameGlodRecordData.Instantiate.BreakGlod);
        m_BreakGemTxt.text = GameGemRecordData.Instantiate.BreakGem.ToString();
    }

    public IEnumerator ShowStartTip()
    {
        m_StartTipObj.SetActive(true);
        yield break;
    }

    public void EndStartTip()
    {
        m_StartTipObj.SetActive(false);
    }

    public IEnumerator ShowPlayView()
    {
        m_PlayViewObj.SetActive(true);
        yield break;
    }

    public void AddGlod()
    {
        // The round's hammer: the debug panel's tool in a test round, the equipped one otherwise.
        int toolLevel = GameData.Instantiate.TestDebug ? GameData.Instantiate.DebugToolLevel : GameToolRecordData.Instantiate.CurSelectToolLevel;
        // The per-hit gold is stored as text and parsed as a BigInteger, so amounts beyond long
        // still add exactly; text that is not a number throws here.
        var glod = System.Numerics.BigInteger.Parse(GameGLDData.Instantiate.ToolItemDatas.GetToolBaseData(toolLevel).BreakOnceGlod);
        GameGlodRecordData.Instantiate.BreakGlod += glod;
        GameAddBreakGlodControl.Create(m_AddEffectParent, glod);
        UpdateBreakView();
    }

    public void AddGem()
    {
        GameGemRecordData.Instantiate.BreakGem += 1;
        GameAddBreakGemControl.Create(m_AddEffectParent, 1);
        UpdateBreakView();
    }

    /// <summary>
    /// Drops one gear but never below 1, and always empties the interval. GameSpeedView's drain, by
    /// contrast, refills to 1 after a drop.
    /// </summary>
    public void ReduceOneSpeed()
    {
        if (GameData.Instantiate.Speed > 1)
        {
            GameData.Instantiate.Speed--;
        }
        GameData.Instantiate.IntervalSpeed = 0;
    }
}
