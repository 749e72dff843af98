/*
 * Keeps the player's gem balance and per-level gem amounts in PlayerPrefs behind one lazily
 * created shared instance. AddGem and RecordGem change the saved balance and then raise the gem
 * change event, with true for a gain and false for a spend. RecordGem also raises the daily and
 * total spend counts on the task record. Per-level amounts use keys built from the level number
 * and fall back to the tool data's initial value.
 */
using BigInteger = System.Numerics.BigInteger;

public class GameGemRecordData
{
    private static GameGemRecordData _GameGemRecordData;

    public static GameGemRecordData Instantiate
    {
        get
        {
            if(_GameGemRecordData == null)
            {
                _GameGemRecordData = new GameGemRecordData();
            }
            return _GameGemRecordData;
        }
    }

    const string GemSaveKey = "GemSaveKey";
    int m_Gem;
    public int Gem
    {
        get
        {
            // Reads the saved value on every get and uses the cached field only as the default, so
            // a fresh instance with nothing saved returns 0.
            m_Gem = UnityEngine.PlayerPrefs.GetInt(GemSaveKey, m_Gem);
            return m_Gem;
        }
        set
        {
            m_Gem = value;
            UnityEngine.PlayerPrefs.SetInt(GemSaveKey, m_Gem);
        }
    }

    public void AddGem(int count)
    {
        Gem += count;
        GameActionLibrary.OnChangeGem(true);
    }

    public void RecordGem(int count)
    {
        Gem -= count;
        GameTaskRecordData.Instantiate.DialyGemCount++;
        GameTaskRecordData.Instantiate.GameGemCount+=count;
        GameActionLibrary.OnChangeGem(false);
    }

    private string GetLevelCurGemKey(int level)
    {
        // Level 3 gives "GetLevel3CurGemKey".
        return string.Format("GetLevel{0}CurGemKey", level);
    }

    public void SetLevelCurGem(int level,int gem)
    {
        UnityEngine.PlayerPrefs.SetInt(GetLevelCurGemKey(level), gem);
    }
    public int GetLevelCurGem(int level)
    {
        int initGem = GameGLDData.Instantiate.ToolItemDatas.GetToolBaseData(level).InitGenerateGem;
       return UnityEngine.PlayerPrefs.GetInt(GetLevelCurGemKey(level), initGem);
    }

    /// <summary>
    /// Held in memory only and never written to PlayerPrefs, so a new instance starts it at 0.
    /// </summary>
    int m_BreakGem;
    public int BreakGem
    {
        get
        {
            return m_BreakGem;
        }
        set
        {
            m_BreakGem = value;
        }
    }
}
