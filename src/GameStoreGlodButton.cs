/*
 * Gold counterpart of the gem button. The price is a BigInteger from GameGlodRecordData, formatted
 * with GetNumStr. A purchase needs a free slot and enough gold. It then records the price, spawns
 * the tool, calls SetCurGlod for the level, refreshes its own price and tells the scene's generate
 * button to refresh its gold display.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class GameStoreGlodButton : GameStoreButtonBase
{
    [SerializeField]
    private Text m_GlodTxt;
    private ToolItemBaseData m_Data;

    protected GameMixtureGenerateButton m_GenerateBtn;

    private BigInteger m_CurGlod;

    public static GameStoreGlodButton Create(Transform parent, ToolItemBaseData data)
    {
        var gameStoreGlodButton = GameLoadTool.Instantiate<GameStoreGlodButton>("Store/GameStoreGlodButton", parent, GameLoadTool.TransStayOption.Non);
        gameStoreGlodButton.InitData(data);
        return gameStoreGlodButton;
    }

    private void InitData(ToolItemBaseData data)
    {
        m_Data = data;
        UpdateUI();
    }

    private void UpdateUI()
    {
        // Looked up on every refresh, which means m_GenerateBtn is already set from InitData
        // onward when OnClick calls UpdateGlod on it.
        m_GenerateBtn = FindObjectOfType<GameMixtureGenerateButton>();
        m_CurGlod = GameGlodRecordData.Instantiate.GetLevelCurGlod(m_Data.ToolLevel);
        m_GlodTxt.text = GameData.Instantiate.GetNumStr(m_CurGlod);
    }

    protected override void OnClick()
    {
        if (!CheckHaveToolView())
        {
            return;
        }
        // BigInteger comparison: the player's gold must be at least the cached price, so an equal
        // amount is enough.
        if (GameGlodRecordData.Instantiate.Glod >= m_CurGlod)
        {
            GameGlodRecordData.Instantiate.RecordGlod(m_CurGlod);
            m_MixtureGameControl.GenerateToolView(m_Data.ToolLevel);
            GameGLDData.Instantiate.ToolItemDatas.SetCurGlod(m_Data.ToolLevel);
            UpdateUI();
            // Called after the gold has been recorded and this button refreshed, so the generate
            // button shows the state after the purchase.
            m_GenerateBtn.UpdateGlod();
            GameTipManage.Instantiate.CreateTipPopup("购买成功！");
        }
        else
        {
            GameTipManage.Instantiate.CreateTipPopup("金币不足，无法购买");
        }
    }
}
