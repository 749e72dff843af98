/*
 * One row on the tool page. Init loads the "_btn" icon variant and shows the level. For levels
 * above the highest reached, it hides the name and the per-second gold behind "???". Otherwise it
 * shows the table's per-second gold multiplied by GlodSpeed. AddBtn then spawns one buy button
 * under m_BtnParent, chosen by this row's level relative to CurToolMaxLevel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class GameStoreToolView : MonoBehaviour {
    //商城锤子基本数据
    private ToolItemBaseData m_ItemData;
    //物品图片
    [SerializeField] private Image m_IconImg;

    //等级文本
    [SerializeField] private Text m_LevelTxt;
    //物品名称
    [SerializeField] private Text m_ItemNameTxt;
    //秒获得金币数
    [SerializeField] private Text m_ItemGoldPerSecondTxt;
    //按钮父物体
    [SerializeField] private Transform m_BtnParent;


    public static GameStoreToolView Create(Transform parent, ToolItemBaseData ItemData)
    {
        var gameStoreToolView = GameLoadTool.Instantiate<GameStoreToolView>("store/GameStoreToolView", parent, GameLoadTool.TransStayOption.Non);
        gameStoreToolView.Init(ItemData);
        return gameStoreToolView;
    }

    private void Init(ToolItemBaseData ItemData)
    {
        m_ItemData = ItemData;
        // The icon path is the table path with "_btn" appended; for example, "x" loads "x_btn".
        // SetNativeSize then sizes the image to that sprite.
        m_IconImg.sprite = Resources.Load<Sprite>(m_ItemData.IconPath + "_btn");
        m_IconImg.SetNativeSize();
        m_LevelTxt.text = string.Format("Lv.{0}:", m_ItemData.ToolLevel);
        if (m_ItemData.ToolLevel > GameToolRecordData.Instantiate.CurToolMaxLevel)
        {
            // Locked levels get a dimmed black tint instead of their real colors, and their text
            // is hidden.
            m_IconImg.color = new Color(0, 0, 0, 0.5098039f);
            m_ItemNameTxt.text = "???";
            m_ItemGoldPerSecondTxt.text = "???/秒";
        }
        else
        {
            m_IconImg.color = Color.white;
            m_ItemNameTxt.text = m_ItemData.ToolName;
            // GoldPerSecond is stored as a string and parsed to BigInteger, so it must hold an
            // integer literal for Parse to succeed.
            m_ItemGoldPerSecondTxt.text = string.Format("{0}/秒", GameData.Instantiate.GetNumStr(BigInteger.Parse(m_ItemData.GoldPerSecond) * GameData.Instantiate.GlodSpeed));
        }
        AddBtn();
    }


    //添加按钮
    private void AddBtn()
    {
        int maxLevelTool = GameToolRecordData.Instantiate.CurToolMaxLevel;
        //若开始5个锤子内
        if (maxLevelTool <= 5)
        {
            //第一个
            if (m_ItemData.ToolLevel == 1)
            {
                GameStoreGlodButton.Create(m_BtnParent, m_ItemData);
            }
            else
            {
                GameStoreNoActiveButton.Create(m_BtnParent, m_ItemData);
            }
            return;
        }
        //开始5个后
        //同当前最高及低一级
        if (m_ItemData.ToolLevel == maxLevelTool || m_ItemData.ToolLevel == maxLevelTool - 1)
        {
            GameStoreNoActiveButton.Create(m_BtnParent, m_ItemData);
            return;
        }
        //低两级、三级的锤子显示宝石按钮
        if (m_ItemData.ToolLevel == maxLevelTool - 2 || m_ItemData.ToolLevel == maxLevelTool - 3)
        {
            GameStoreGemButton.Create(m_BtnParent, m_ItemData);
            return;
        }
        //-5下的视频按钮
        if (m_ItemData.ToolLevel == maxLevelTool - 5)
        {
            GameStoreRVButton.Create(m_BtnParent, m_ItemData);
            return;
        }
        //高于当前最高的全为未解锁
        if (m_ItemData.ToolLevel > maxLevelTool)
        {
            GameStoreNoActiveButton.Create(m_BtnParent, m_ItemData);
            return;
        }
        //其余为金币购买按钮
        GameStoreGlodButton.Create(m_BtnParent, m_ItemData);
    }
}
