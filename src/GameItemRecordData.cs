/*
 * Tracks which item id is currently unlocked, when the next unlock is due, and a per-item flag for
 * items not yet used, all in PlayerPrefs. Setting the unlocked id also flags that id as never
 * used. The level item picker later reads that flag and clears it.
 */
using System;

public class GameItemRecordData
{
    private static GameItemRecordData _GameItemRecordData;

    public static GameItemRecordData Instantiate
    {
        get
        {
            if(_GameItemRecordData == null)
            {
                _GameItemRecordData = new GameItemRecordData();
            }
            return _GameItemRecordData;
        }
    }

    int _CurUnlockItemIds = 1;
    const string CurUnlockItemIdKey = "CurUnlockItemIdKey";
    public int CurUnlockItemIds
    {
        get
        {
            // Defaults to 1 when nothing is saved.
            _CurUnlockItemIds = UnityEngine.PlayerPrefs.GetInt(CurUnlockItemIdKey, _CurUnlockItemIds);
            return _CurUnlockItemIds;
        }
        set
        {
            _CurUnlockItemIds = value;
            // The id is flagged before it is saved, so a newly unlocked item counts as unused.
            SetItemNeverUse(_CurUnlockItemIds, 1);
            UnityEngine.PlayerPrefs.SetInt(CurUnlockItemIdKey, _CurUnlockItemIds);
        }
    }

    DateTime _NextUnlockItemTime = DateTime.MinValue;
    const string NextTimeUnlockItemKey = "NextTimeUnlockItemKey";
    public DateTime NextUnlockItemTime
    {
        get
        {
            // Stored and parsed in the invariant culture, so a change of device language keeps it readable.
            _NextUnlockItemTime=DateTime.Parse( UnityEngine.PlayerPrefs.GetString(NextTimeUnlockItemKey, _NextUnlockItemTime.ToString(System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
            return _NextUnlockItemTime;
        }
        set
        {
            _NextUnlockItemTime = value;
            UnityEngine.PlayerPrefs.SetString(NextTimeUnlockItemKey, _NextUnlockItemTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    private string GetItemNeverUseKey(int id)
    {
        // Id 7 gives "GetItem7NeverUseKey".
        return string.Format("GetItem{0}NeverUseKey", id);
    }

    public void SetItemNeverUse(int id,int use)
    {
        UnityEngine.PlayerPrefs.SetInt(GetItemNeverUseKey(id), use);
    }
    public bool GetItemNeverUse(int id)
    {
        // Only a stored 1 counts as never used. Unset ids read as 0 and give false, and so does
        // any other stored number.
        return UnityEngine.PlayerPrefs.GetInt(GetItemNeverUseKey(id),0)==1;
    }
}
