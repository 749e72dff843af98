/*
 * Keeps the gold balance, per-level gold and a minimum-speed gold figure as BigInteger values.
 * PlayerPrefs has no big-number type, so they are stored as decimal strings. One lazily created
 * shared instance serves every caller. AddGlod and RecordGlod add to or subtract from the saved
 * balance and then raise the gold change event with true or false.
 */
using BigInteger = System.Numerics.BigInteger;

public class GameGlodRecordData
{
    private static GameGlodRecordData _GameGlodRecordData;

    public static GameGlodRecordData Instantiate
    {
        get
        {
            if(_GameGlodRecordData == null)
            {
                _GameGlodRecordData = new GameGlodRecordData();
            }
            return _GameGlodRecordData;
        }
    }

    const string GlodSaveKey = "GlodSaveKey";
    const string MinSpeedGlodSaveKey = "MinSpeedGlodSaveKey";
    BigInteger m_Glod=50000;
    public BigInteger Glod
    {
        get
        {
            // With nothing saved, the in-memory default of 50000 is returned and becomes the
            // cached value; otherwise the saved string is parsed back on each read.
            m_Glod = BigInteger.Parse(UnityEngine.PlayerPrefs.GetString(GlodSaveKey, m_Glod.ToString()));
            return m_Glod;
        }
        set
        {
            m_Glod = value;
            UnityEngine.PlayerPrefs.SetString(GlodSaveKey, m_Glod.ToString());
        }
    }
    public void AddGlod(BigInteger count)
    {
        Glod += count;
        GameActionLibrary.OnChangeGlod(true);
    }

    public void RecordGlod(BigInteger count)
    {
        Glod -= count;
        GameActionLibrary.OnChangeGlod(false);
    }

    private string GetLevelCurGlodKey(int level)
    {
        return string.Format("GetLevel{0}CurGlodKey", level);
    }

    public void SetLevelCurGlod(int level, BigInteger glod)
    {
        UnityEngine.PlayerPrefs.SetString(GetLevelCurGlodKey(level), glod.ToString());
    }
    public BigInteger GetLevelCurGlod(int level)
    {
        // The tool data gives the initial amount as text. It is parsed, turned back into text as
        // the fallback, and then the stored or fallback string is parsed again.
        BigInteger initGlod = BigInteger.Parse(GameGLDData.Instantiate.ToolItemDatas.GetToolBaseData(level).InitGenerateGlod);
        return BigInteger.Parse(UnityEngine.PlayerPrefs.GetString(GetLevelCurGlodKey(level), initGlod.ToString()));
    }

    /// <summary>
    /// Not persisted; it lives only as long as this instance.
    /// </summary>
    BigInteger m_BreakGlod=0;
    public BigInteger BreakGlod
    {
        get
        {
            return m_BreakGlod;
        }
        set
        {
            m_BreakGlod = value;
        }
    }

    BigInteger m_MinSpeedGlod=0;

    public BigInteger MinSpeedGlod
    {
        get
        {
            m_MinSpeedGlod = BigInteger.Parse(UnityEngine.PlayerPrefs.GetString(MinSpeedGlodSaveKey, m_MinSpeedGlod.ToString()));
            return m_MinSpeedGlod;
        }
        set
        {
            m_MinSpeedGlod = value;
            UnityEngine.PlayerPrefs.SetString(MinSpeedGlodSaveKey, m_MinSpeedGlod.ToString());
            // The event is raised only when something is subscribed, and only after the new value
            // is saved.
            if (GameActionLibrary.OnChangeMinSpeedGlod != null)
                GameActionLibrary.OnChangeMinSpeedGlod();
        }
    }
}
