/*
 * Store entry button whose red dot is recomputed every frame. It is on when a break item can be
 * unlocked (the cooldown has elapsed and items remain) or when the highest tool level is at least
 * 6.
 */
using UnityEngine;

public class GameStoreButton : GameUINormalButton
{

    [SerializeField] private GameObject m_RedPointObj;

    protected override void Init()
    {
        base.Init();
        UpdateRedPointStatus();
    }

    void Update()
    {
        UpdateRedPointStatus();
    }

    void UpdateRedPointStatus()
    {
        // Because && binds tighter than ||, the two item checks form one group, and the tool-level
        // check alone can light the dot.
        m_RedPointObj.SetActive(GameItemRecordData.Instantiate.NextUnlockItemTime < System.DateTime.Now && GameItemRecordData.Instantiate.CurUnlockItemIds < GameGLDData.Instantiate.BreakItemDatas.ItemBaseDatasDic.Count
            || GameToolRecordData.Instantiate.CurToolMaxLevel >= 6);
    }
}
