/*
 * Store button that buys a tool of one level with gems. It shows the current gem price for that
 * level. On click it checks for a free slot and enough gems, then records the price, spawns the
 * tool on the board, updates the level's price data and refreshes its label.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class GameStoreGemButton : GameStoreButtonBase
{
    [SerializeField]
    private Text m_GlodTxt;
    private ToolItemBaseData m_Data;

    private int m_CurGem;

    /// <summary>
    /// Loads the prefab under parent and fills it with data. m_Data is unset until InitData runs,
    /// so the button needs this path to work.
    /// </summary>
    public static GameStoreGemButton Create(Transform parent, ToolItemBaseData data)
    {
        var gameStoreGemButton = GameLoadTool.Instantiate<GameStoreGemButton>("Store/GameStoreGemButton", parent, GameLoadTool.TransStayOption.Non);
        gameStoreGemButton.InitData(data);
        return gameStoreGemButton;
    }

    private void InitData(ToolItemBaseData data)
    {
        m_Data = data;
        UpdateUI();
    }

    private void UpdateUI()
    {
        // Caches the price so that OnClick compares and records exactly the amount shown on the
        // label.
        m_CurGem = GameGemRecordData.Instantiate.GetLevelCurGem(m_Data.ToolLevel);
        m_GlodTxt.text = m_CurGem.ToString();
    }

    protected override void OnClick()
    {
        if (!CheckHaveToolView())
        {
            return;
        }
        if (GameGemRecordData.Instantiate.Gem >= m_CurGem)
        {
            // UpdateUI runs after SetCurGem, so the cached price and the label reflect whatever
            // that call changed for the next purchase.
            GameGemRecordData.Instantiate.RecordGem(m_CurGem);
            m_MixtureGameControl.GenerateToolView(m_Data.ToolLevel);
            GameGLDData.Instantiate.ToolItemDatas.SetCurGem(m_Data.ToolLevel);
            UpdateUI();
            GameTipManage.Instantiate.CreateTipPopup("购买成功！");
        }
        else
        {
            GameTipManage.Instantiate.CreateTipPopup("宝石不足！");
        }
    }
}
