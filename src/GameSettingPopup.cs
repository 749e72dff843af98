using UnityEngine;

/// <summary>
/// Settings popup holding the music and vibration toggle buttons.
/// </summary>
public class GameSettingPopup : GamePopupBase
{
    public static GameSettingPopup Create(Transform parent)
    {
        var popup = GameLoadTool.Instantiate<GameSettingPopup>("Setting/GameSettingPopup", parent, GameLoadTool.TransStayOption.Non);
        popup.Init();
        return popup;
    }
}
