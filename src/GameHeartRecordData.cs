/// <summary>
/// Keeps the heart count in PlayerPrefs under the key "GemHeartKey", defaulting to 2, behind a
/// lazily created shared instance; AddHeart and RecordHeart adjust it and then raise the heart
/// change event with true for a gain and false for a loss.
/// </summary>
public class GameHeartRecordData
{
    private static GameHeartRecordData _GameHeartRecordData;

    public static GameHeartRecordData Instantiate
    {
        get
        {
            if(_GameHeartRecordData == null)
            {
                _GameHeartRecordData = new GameHeartRecordData();
            }
            return _GameHeartRecordData;
        }
    }

    const string HeartSaveKey = "GemHeartKey";
    int m_Heart=2;
    public int Heart
    {
        get
        {
            m_Heart = UnityEngine.PlayerPrefs.GetInt(HeartSaveKey, m_Heart);
            return m_Heart;
        }
        set
        {
            m_Heart = value;
            UnityEngine.PlayerPrefs.SetInt(HeartSaveKey, m_Heart);
        }
    }

    public void AddHeart(int count)
    {
        Heart += count;
        GameActionLibrary.OnChangeHeart(true);
    }

    public void RecordHeart(int count)
    {
        Heart -= count;
        GameActionLibrary.OnChangeHeart(false);
    }
}
