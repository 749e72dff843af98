/*
 * Holds the player's saved progress and settings. Most are properties that read PlayerPrefs on
 * every get and write on every set, with the backing field serving as cache or default. Level,
 * coin, item, category, gold speed, offline time, tutorial and play counters follow this pattern.
 * GameScore alone stays in memory and pushes new highs into the saved BestScore. A few setters add
 * rules: CurGlodCount is clamped to 0..3, and setting GlodSpeedTime to zero resets GlodSpeed to
 * 100.
 */
using UnityEngine;
using System;

public class GameRecordData
{
    private static GameRecordData _GameRecordData;

    public static GameRecordData Instantiate
    {
        get
        {
            if (_GameRecordData == null)
            {
                _GameRecordData = new GameRecordData();
            }
            return _GameRecordData;
        }
    }


    int m_CurLevel=GameConfigData.InitLevel;
    const string LevelKey = "CurLevelKey";
    public int CurLevel
    {
        get
        {
            // The default comes from GameConfigData.InitLevel, not from the field, so the field's
            // value does not affect what is read.
            m_CurLevel = PlayerPrefs.GetInt(LevelKey, GameConfigData.InitLevel);
            return m_CurLevel;
        }

        set
        {
            m_CurLevel = value;
            PlayerPrefs.SetInt(LevelKey, m_CurLevel);
        }
    }

    int m_Coin=GameConfigData.InitCoin;
    const string CoinKey = "CoinRecordKey";
    public int Coin
    {
        get
        {
            // Same pattern as CurLevel, with GameConfigData.InitCoin as the default.
            m_Coin = PlayerPrefs.GetInt(CoinKey, GameConfigData.InitCoin);
            return m_Coin;
        }
        set
        {
            m_Coin = value;
            PlayerPrefs.SetInt(CoinKey, m_Coin);
        }
    }

    /// <summary>
    /// GameScore starts at GameConfigData.InitScore for each new instance and is not saved.
    /// </summary>
    int _GameScore = GameConfigData.InitScore;
    int _BestScore;
    const string BestScoreSaveKey = "GameBastScoreKey";
    public int BestScore
    { 
        get
        {
            // Defaults to 0 when no best score is saved.
            _BestScore = PlayerPrefs.GetInt(BestScoreSaveKey,0);
            return _BestScore;
        }
        set
        {
            _BestScore = value;
            PlayerPrefs.SetInt(BestScoreSaveKey, _BestScore);
        }
    }
    public int GameScore
    {
        get
        {
            return _GameScore;
        }
        set
        {
            _GameScore = value;

            // Compares against the saved best: setting 120 over a best of 100 saves 120, while a
            // lower score leaves the best untouched.
            if(_GameScore>BestScore)
            {
                BestScore = _GameScore;
            }
        }
    }

    /// <summary>
    /// These field values are only in-memory starting points; the getters below take their
    /// fallbacks from their own literals.
    /// </summary>
    ItemId _CurItemId = ItemId.item_004;
    int _CurUnlockItemLevelCount = 0;

    const string CurItemIdSaveKey = "GameCurItemIdSaveKey";
    const string CurItemLevelCountKey = "GameCurItemLevelCountKey";
    public const string CurItemCategoryKey = "GameCurItemCategoryKey";

    public ItemId CurItemId
    {
        get
        {
            // Stored as the enum's int value; with nothing saved, the getter returns item_003.
            _CurItemId = (ItemId)PlayerPrefs.GetInt(CurItemIdSaveKey, (int)ItemId.item_003);
            return _CurItemId;
        }
        set
        {
            _CurItemId = value;
            PlayerPrefs.SetInt(CurItemIdSaveKey,(int)_CurItemId);
        }
    }

    public int CurUnlockItemLevelCount
    {
        get
        {
            // Defaults to 0 when unset.
            _CurUnlockItemLevelCount= PlayerPrefs.GetInt(CurItemLevelCountKey,0);
            return _CurUnlockItemLevelCount;
        }
        set
        {
            _CurUnlockItemLevelCount = value;
            PlayerPrefs.SetInt(CurItemLevelCountKey, _CurUnlockItemLevelCount);
        }
    }

    ItemCategoryId _CurItemCategory = ItemCategoryId.Category_001;
    public ItemCategoryId CurItemCategory
    {
        get
        {
            // Stored as an int and falls back to Category_002 when nothing is saved. The key
            // constant is public so other code can reach the same entry.
            _CurItemCategory = (ItemCategoryId)PlayerPrefs.GetInt(CurItemCategoryKey, (int)ItemCategoryId.Category_002);
            return _CurItemCategory;
        }
        set
        {
            _CurItemCategory = value;
            PlayerPrefs.SetInt(CurItemCategoryKey, (int)_CurItemCategory);
        }
    }

    const string CurGlodCountSaveKey = "GameCurGlodCountSaveKey";
    int _CurGlodCount=0;
    public int CurGlodCount
    {
        get
        {
            _CurGlodCount= PlayerPrefs.GetInt(CurGlodCountSaveKey, 0);
            // Clamped on read as well as on write, so a stored 7 reads as 3 and a stored -2 reads
            // as 0.
            if(_CurGlodCount>=3)
            {
                _CurGlodCount = 3;
            }
            if(_CurGlodCount<=0)
            {
                _CurGlodCount = 0;
            }
            return _CurGlodCount;
        }
        set
        {
            _CurGlodCount = value;
            // Setting 5 saves 3, and setting -1 saves 0.
            if (_CurGlodCount >= 3)
            {
                _CurGlodCount = 3;
            }
            if (_CurGlodCount <= 0)
            {
                _CurGlodCount = 0;
            }
            PlayerPrefs.SetInt(CurGlodCountSaveKey, _CurGlodCount);
        }
    }

    const string HapticOnKey = "GameHapticOnKey";
    const string SoundOnKey = "GameSoundOnKey";
    const string MusicOnKey = "GameMusicOnKey";

    bool _HapticOn = true;
    bool _SoundOn = true;
    bool _MusicOn = true;

    public bool HapticOn
    {
        get
        {
            // Stored as 1 or 0. Any value other than 1 reads as off, and a missing key defaults to
            // on.
            _HapticOn = PlayerPrefs.GetInt(HapticOnKey, 1) ==1;
            return _HapticOn;
        }
        set
        {
            _HapticOn = value;
            PlayerPrefs.SetInt(HapticOnKey, _HapticOn == true ? 1 : 0);
        }
    }

    public bool SoundOn
    {
        get
        {
            // Same 1/0 encoding, defaulting to on.
            _SoundOn = PlayerPrefs.GetInt(SoundOnKey, 1) == 1;
            return _SoundOn;
        }
        set
        {
            _SoundOn = value;
            PlayerPrefs.SetInt(SoundOnKey, _SoundOn == true ? 1 : 0);
        }
    }

    public bool MusicOn
    {
        get
        {
            // Same 1/0 encoding, defaulting to on.
            _MusicOn = PlayerPrefs.GetInt(MusicOnKey, 1) == 1;
            return _MusicOn;
        }
        set
        {
            _MusicOn = value;
            PlayerPrefs.SetInt(MusicOnKey, _MusicOn == true ? 1 : 0);
        }
    }

    //当前每秒加金币的速度
    const string GlodSpeedSaveKey = "GlodSpeedSaveKey";
    const string GlodSpeedTimeSaveKey = "GlodSpeedTimeSaveKey";

    /// <summary>
    /// Speed and its timer are stored separately; the timer's setter is what restores the default
    /// speed.
    /// </summary>
    int m_GlodSpeed=100;
    float m_GlodSpeedTime=0;

    public int GlodSpeed
    {
        get
        {
            // Defaults to 100 when unset, matching the value the GlodSpeedTime setter restores.
            m_GlodSpeed = PlayerPrefs.GetInt(GlodSpeedSaveKey, 100);
            return m_GlodSpeed;
        }

        set
        {
            m_GlodSpeed = value;
            PlayerPrefs.SetInt(GlodSpeedSaveKey, m_GlodSpeed);
        }
    }

    public float GlodSpeedTime
    {
        get
        {
            m_GlodSpeedTime = PlayerPrefs.GetFloat(GlodSpeedTimeSaveKey, 0);
            return m_GlodSpeedTime;
        }
        set
        {
            m_GlodSpeedTime = value;
            // A time of exactly 0 sets the speed back to 100 before the time is saved.
            if(m_GlodSpeedTime==0)
            {
                GlodSpeed=100;
            }
            PlayerPrefs.SetFloat(GlodSpeedTimeSaveKey, m_GlodSpeedTime);
        }
    }

    const string GlodIncomeSaveKey = "GlodIncomeSaveKey";
    int m_GlodIncome = 100;
    public int GlodIncome
    {
        get
        {
            // Defaults to 100 when unset.
            m_GlodIncome = PlayerPrefs.GetInt(GlodIncomeSaveKey, 100);
            return m_GlodIncome;
        }
        set
        {
            // Saving income does not touch GlodSpeed; only GlodSpeedTime resets that.
            m_GlodIncome = value;
            PlayerPrefs.SetInt(GlodIncomeSaveKey, m_GlodIncome);
        }
    }

    const string OfflineTimeSaveKey = "OfflineTimeSaveKey";
    DateTime m_OfflineTime = DateTime.MinValue;
    public DateTime OfflineTime
    {
        get
        {
            // Invariant-culture text round trip, as with the unlock time; MinValue means no
            // offline time saved.
            m_OfflineTime = DateTime.Parse(PlayerPrefs.GetString(OfflineTimeSaveKey, m_OfflineTime.ToString(System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
            return m_OfflineTime;
        }
        set
        {
            m_OfflineTime = value;
            PlayerPrefs.SetString(OfflineTimeSaveKey, m_OfflineTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    const string CurTutorialStepKey = "CurTutorialStepKey";
    int m_CurTutorialStep = -1;
    public int CurTutorialStep
    {
        get
        {
            // Reads as -1 when no tutorial step is saved.
            m_CurTutorialStep = PlayerPrefs.GetInt(CurTutorialStepKey, m_CurTutorialStep);
            return m_CurTutorialStep;
        }
        set
        {
            m_CurTutorialStep = value;
            PlayerPrefs.SetInt(CurTutorialStepKey, m_CurTutorialStep);
        }
    }

    const string OpenGameTimesSaveKey = "OpenGameTimesSaveKey";
    int m_OpenGameTimes = 0;
    public int OpenGameTimes
    {
        get
        {
            // This counter and the ones below default to their field value, 0, when unset, and are
            // stored as plain ints.
            m_OpenGameTimes = PlayerPrefs.GetInt(OpenGameTimesSaveKey, m_OpenGameTimes);
            return m_OpenGameTimes;
        }
        set
        {
            m_OpenGameTimes = value;
            PlayerPrefs.SetInt(OpenGameTimesSaveKey, m_OpenGameTimes);
        }
    }

    const string MiniGameEnterTimeSaveKey = "MiniGameEnterTimeSaveKey";
    int m_MiniGameEnterTimes = 0;
    public int MiniGameEnterTimes
    {
        get
        {
            // Read and saved like OpenGameTimes; the field only supplies the first default.
            m_MiniGameEnterTimes = PlayerPrefs.GetInt(MiniGameEnterTimeSaveKey, m_MiniGameEnterTimes);
            return m_MiniGameEnterTimes;
        }
        set
        {
            m_MiniGameEnterTimes = value;
            PlayerPrefs.SetInt(MiniGameEnterTimeSaveKey, m_MiniGameEnterTimes);
        }
    }

    const string MiniGamePlayTimeSaveKey = "MiniGamePlayTimeSaveKey";
    int m_MiniGamePlayTimes = 0;
    public int MiniGamePlayTimes
    {
        get
        {
            m_MiniGamePlayTimes = PlayerPrefs.GetInt(MiniGamePlayTimeSaveKey, m_MiniGamePlayTimes);
            return m_MiniGamePlayTimes;
        }
        set
        {
            m_MiniGamePlayTimes = value;
            PlayerPrefs.SetInt(MiniGamePlayTimeSaveKey, m_MiniGamePlayTimes);
        }
    }

    const string GameTimeMinSaveKey = "GameTimeMinSaveKey";
    int m_GameTimeMin = 0;
    public int GameTimeMin
    {
        get
        {
            m_GameTimeMin = PlayerPrefs.GetInt(GameTimeMinSaveKey, m_GameTimeMin);
            return m_GameTimeMin;
        }
        set
        {
            m_GameTimeMin = value;
            PlayerPrefs.SetInt(GameTimeMinSaveKey, m_GameTimeMin);
        }
    }

    const string GameMixHummerCountSaveKey = "GameMixHummerCountSaveKey";
    int m_GameMixHummerCount= 0;

    public int GameMixHummerCount
    {
        get
        {
            m_GameMixHummerCount = PlayerPrefs.GetInt(GameMixHummerCountSaveKey, m_GameMixHummerCount);
            return m_GameMixHummerCount;
        }
        set
        {
            m_GameMixHummerCount = value;
            PlayerPrefs.SetInt(GameMixHummerCountSaveKey,m_GameMixHummerCount);
        }
    }
}
