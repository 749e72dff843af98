/*
 * Shows the break-item tab's red dot when the unlock cooldown has passed and fewer items are
 * unlocked than exist in the item table.
 */
using UnityEngine;

public class GameBreakItemLabelButton : GameLabelButton 
{
    protected override void Init()
    {
        base.Init();
        OnRedPointChange();
        // This assigns the delegate rather than adding to it, so it replaces any handler stored
        // there before.
        GameActionLibrary.OnChangeBreakItemLabelBtnRedPoint = OnRedPointChange;
    }

    void OnRedPointChange()
    {
        SetRedPoint(GameItemRecordData.Instantiate.NextUnlockItemTime < System.DateTime.Now && GameItemRecordData.Instantiate.CurUnlockItemIds < GameGLDData.Instantiate.BreakItemDatas.ItemBaseDatasDic.Count);
    }
}
