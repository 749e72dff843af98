/*
 * Stores breakable item definitions in a ScriptableObject asset. It offers lookup by item ID
 * through a dictionary built from the list on first access, and a scan for the items that unlock
 * at the player's current level in GameRecordData.
 */
using System.Collections.Generic;
using UnityEngine;

public class BreakItemData : ScriptableObject
{
    private Dictionary<int, BreakItemBaseData> m_ItemBaseDatasDic;
    public Dictionary<int, BreakItemBaseData> ItemBaseDatasDic
    {
        get
        {
            if (m_ItemBaseDatasDic == null)
            {
                m_ItemBaseDatasDic = new Dictionary<int, BreakItemBaseData>();
                foreach (var item in m_BreakItemBaseDatas)
                {
                    // For a repeated ItemId the earliest entry is kept and later ones are skipped
                    // instead of throwing.
                    if (!m_ItemBaseDatasDic.ContainsKey(item.ItemId))
                    {
                        m_ItemBaseDatasDic.Add(item.ItemId, item);
                    }
                }
            }
            return m_ItemBaseDatasDic;
        }
    }

    public BreakItemBaseData GetItemBaseData(int itemId)
    {
        if (ItemBaseDatasDic.ContainsKey(itemId))
        {
            return ItemBaseDatasDic[itemId];
        }
        return null;
    }

    /// <summary>
    /// Builds a new list on each call, which is empty when nothing unlocks at exactly the current
    /// level, because the match needs levelUnlock to equal CurLevel.
    /// </summary>
    public List<int> GetCurLevelUnlockItemId()
    {
        List<int> itemIdArr = new List<int>();
        foreach (var item in m_BreakItemBaseDatas)
        {
            if(item.levelUnlock == GameRecordData.Instantiate.CurLevel)
            {
                itemIdArr.Add(item.ItemId);
            }
        }
        return itemIdArr;
    }

    public List<BreakItemBaseData> m_BreakItemBaseDatas = new List<BreakItemBaseData>();
}

[System.Serializable]
public class BreakItemBaseData
{
    public int ItemId;
    public string IconPath;
    public string ItemPath;
    public int levelUnlock;
    public string ItemName;
    public string Description;

    /// <summary>
    /// Used by GameItemsControl as this item's spacing along the track.
    /// </summary>
    public float ItemLength;
}
