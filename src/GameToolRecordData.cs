/*
 * Saves the selected tool level, the highest level reached and per-slot view levels in PlayerPrefs
 * through a lazily created singleton. Getters reload from PlayerPrefs with the cached field as
 * default. Setting the selected level first raises the stored maximum when it is exceeded and
 * fires the max-change event. It then saves the selection and fires the select-change event.
 */
using UnityEngine;

public class GameToolRecordData {

    static GameToolRecordData _GameToolRecordData;
    public static GameToolRecordData Instantiate
    {
        get
        {
            if (_GameToolRecordData == null)
            {
                _GameToolRecordData = new GameToolRecordData();
            }

            return _GameToolRecordData;
        }
    }

    const string CurSelectToolLevelKey = "CurSelectToolLevelKey";
    int _CurSelectToolLevel = 1; 
    /// <summary>
    /// 当前要合成的道具
    /// </summary>
    public int CurSelectToolLevel
    {
        get
        {
            _CurSelectToolLevel = PlayerPrefs.GetInt(CurSelectToolLevelKey, _CurSelectToolLevel);

            return _CurSelectToolLevel;
        }
        set
        {
            _CurSelectToolLevel = value;

            // Compared against the saved maximum. With max 4, selecting 5 stores a max of 5, which
            // also sends an analytics event, before OnMaxLevelChange runs; selecting 3 leaves the
            // max untouched.
            if (_CurSelectToolLevel > CurToolMaxLevel)//历史最高记录
            {
                CurToolMaxLevel = _CurSelectToolLevel;
                GameActionLibrary.OnMaxLevelChange();
            }

            PlayerPrefs.SetInt(CurSelectToolLevelKey, _CurSelectToolLevel);
            GameActionLibrary.OnSelectToolChange();
        }
    }
    string GetToolViewLevelKey(int index)
    {
        // For example, index 3 gives "CurToolViewLeve3lKey".
        return string.Format("CurToolViewLeve{0}lKey", index);
    }
    public void SetToolViewLevel(int index,int level)
    {
        
        PlayerPrefs.SetInt(GetToolViewLevelKey(index), level);
    }

	/// <summary>
	/// 读取当前左右问号锤子记录
	/// </summary>
	/// <returns>The tool view level.</returns>
	/// <param name="index">Index.</param>
    public int GetToolViewLevel(int index)
    {
        int defLevel = 0;
        // Slots 1 and 2 default to level 1 and every other slot to 0 when nothing is saved.
        if (index == 1 || index == 2)
            defLevel = 1;
        return PlayerPrefs.GetInt(GetToolViewLevelKey(index), defLevel);
    }



    const string CurToolMaxLevelKey = "CurToolMaxLevelKey";
    int _CurToolMaxLevel = 1;
    /// <summary>
    /// 当前历史最高记录
    /// </summary>
    public int CurToolMaxLevel
    {
        get
        {
            _CurToolMaxLevel = PlayerPrefs.GetInt(CurToolMaxLevelKey, _CurToolMaxLevel);

            return _CurToolMaxLevel;
        }
        set
        {
            _CurToolMaxLevel = value;
            

            PlayerPrefs.SetInt(CurToolMaxLevelKey, _CurToolMaxLevel);

            // Every set sends the analytics event, even if the value did not change.
            GameTalkingDataControl.TrackMixNewHummerEvent();
        }
    }
}
