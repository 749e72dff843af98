/*
 * Generate button that shows the current generate level, the tool icon for that level and its gold
 * value. It refreshes on enable and whenever OnMaxLevelChange fires; the handler is added in Init
 * and removed in OnDestroy so a destroyed button is not called.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMixtureGenerateButton : GameUINormalButton {

    protected MixtureGameControl m_MixtureGameControl;
   [SerializeField] private Image m_ToolIcon;
    [SerializeField] private Text m_LevelTxt;
    [SerializeField] private Text m_CurLevelGoldTxt;
    private ToolItemBaseData m_CurToolBaseData;

    protected override void Init()
    {
        base.Init();
        m_MixtureGameControl =FindObjectOfType<MixtureGameControl>();
        UpdateUI();
        GameActionLibrary.OnMaxLevelChange += MaxLevelChange;
    }

    private void OnDestroy()
    {
        GameActionLibrary.OnMaxLevelChange -= MaxLevelChange;
    }

    private void OnEnable()
    {
        UpdateUI();
    }

    private void MaxLevelChange()
    {
        UpdateUI();
    }

    public void UpdateUI()
    {
        var level = GameGLDData.Instantiate.ToolItemDatas.CurGenerateLevel;
        m_LevelTxt.text = string.Format("Lv.{0}",level);
        m_CurToolBaseData = GameGLDData.Instantiate.ToolItemDatas.GetToolBaseData(level);

        // The button icon is a separate Resources sprite named after the tool's IconPath plus
        // "_btn". SetNativeSize then sizes the image to that sprite.
        m_ToolIcon.sprite = Resources.Load<Sprite>(m_CurToolBaseData.IconPath+"_btn");
        m_ToolIcon.SetNativeSize();

        UpdateGlod();
    }

    /// <summary>
    /// This reads m_CurToolBaseData, which UpdateUI sets, so UpdateUI must run first or ToolLevel
    /// is read from null.
    /// </summary>
    public void UpdateGlod()
    {
        var glod = GameGlodRecordData.Instantiate.GetLevelCurGlod(m_CurToolBaseData.ToolLevel);
        m_CurLevelGoldTxt.text = GameData.Instantiate.GetNumStr(glod);
    }
}
