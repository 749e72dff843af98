/*
 * Store button for tool levels that cannot be bought right now. It keeps the tool data but adds no
 * click handling of its own beyond GameStoreButtonBase.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class GameStoreNoActiveButton : GameStoreButtonBase
{
    private ToolItemBaseData m_Data;

    public static GameStoreNoActiveButton Create(Transform parent, ToolItemBaseData data)
    {
        var gameStoreNoActiveButton = GameLoadTool.Instantiate<GameStoreNoActiveButton>("Store/GameStoreNoActiveButton", parent, GameLoadTool.TransStayOption.Non);
        gameStoreNoActiveButton.InitData(data);
        return gameStoreNoActiveButton;
    }

    private void InitData(ToolItemBaseData data)
    {
        // Stored only; nothing in this class reads it after creation.
        m_Data = data;
    }
}
