/*
 * Builds the popup from its Resources prefab, shows the item's icon, name and description, and
 * plays the unlock sound. Opening the popup already records the unlock, before the player presses
 * OK. OK and the close button both run the override, which closes first and then calls
 * OnPopupClose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zalvivia;

/// <summary>
/// Shows a newly unlocked break item and records the unlock; OK closes and calls back.
/// </summary>
public class GameUnlockItemPopup : GamePopupBase
{
    [SerializeField] private GameUINormalButton m_OKBtn;
    [SerializeField] private Image m_Icon;
    [SerializeField] private Text m_NameTxt;
    [SerializeField] private Text m_DescriptionTxt;

    public Action OnPopupClose;

    public static GameUnlockItemPopup Create(Transform parent, BreakItemBaseData itemData)
    {
        var popup = GameLoadTool.Instantiate<GameUnlockItemPopup>("Win/GameUnlockItemPopup", parent, GameLoadTool.TransStayOption.Non);
        popup.Init(itemData);
        return popup;
    }

    private void Init(BreakItemBaseData itemData)
    {
        base.Init();
        // The stored id only ever rises: with 5 stored, item 3 leaves 5 and item 7 sets 7.
        if (itemData.ItemId > GameItemRecordData.Instantiate.CurUnlockItemIds)
        {
            GameItemRecordData.Instantiate.CurUnlockItemIds = itemData.ItemId;
        }
        m_Icon.sprite = Resources.Load<Sprite>(itemData.IconPath);
        m_NameTxt.text = itemData.ItemName;
        m_DescriptionTxt.text = itemData.Description;
        m_OKBtn.OnUINormalBtnClick = OnCloseButtonClick;
        GameAudioManager.Instantiate.PlaySfx(GameSoundData.Instantiate.Common_Unlock);
    }

    protected override void OnCloseButtonClick()
    {
        base.OnCloseButtonClick();
        OnPopupClose?.Invoke();
    }
}
