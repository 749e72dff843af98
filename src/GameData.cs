/*
 * Keeps one lazily created GameData instance with runtime switches shared across the game: debug
 * flags and levels, speed values, an ad-playing flag and the time the game was paused. It also
 * shortens large BigInteger amounts into strings with a unit letter.
 */
using System;
using System.Collections.Generic;
using System.Numerics;

public class GameData
{
    static GameData _GameData;

    public static GameData Instantiate {
        get {
            if (_GameData == null)
            {
                _GameData = new GameData();
            }
            return _GameData;
        }
    }

    public bool TestDebug;

    public int Speed {
        set{
            _Speed = value;
        }
        get
        {
            return _Speed;
        }
    }
    int _Speed = 1;

    public bool CanBreakObstacle = true;

    public List<int> DebugItemIds = new List<int> { 1, 1, 1, 1 };

    public int DebugToolLevel = 1;

    public int GlodSpeed = 1;

    public float IntervalSpeed
    {
        set
        {
            _IntervalSpeed = value;
        }
        get
        {
            return _IntervalSpeed;
        }
    }
    float _IntervalSpeed;

    bool m_IsPlayingAds;
    public bool IsPlayingAds
    {
        set
        {
            m_IsPlayingAds = value;
        }
        get
        {
            return m_IsPlayingAds;
        }
    }

    public DateTime PauseGameDateTime
    {
        get
        {
            return m_PauseGameDateTime;
        }
        set
        {
            m_PauseGameDateTime = value;
        }
    }
    /// <summary>
    /// Stays at DateTime.MinValue until a pause time is assigned.
    /// </summary>
    DateTime m_PauseGameDateTime = DateTime.MinValue;

    List<string> numUnit = new List<string> {"K", "M", "B", "C", "D","E","F","G","H","I","J","L","N"};
    /// <summary>
    /// Numbers longer than seven formatted characters, that is at least 1,000,000, are cut at the
    /// second comma and given a unit whose index is the comma count minus two. Example:
    /// 1,234,567,890 has three commas, so index 1 gives M and the result is 1,234M; 12,345,678
    /// gives 12,345K.
    /// </summary>
    public string GetNumStr(BigInteger num)
    {
        // Commas whatever the device language, as the cut below looks for them.
        var str = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:N0}", num);
        if (str.Length > 7)//保留3位小数
        {
            string s1 = ",";
            string s2 = str.Replace(s1, "");
            int unIndex = (str.Length - s2.Length) / s1.Length - 2;
            // Amounts with more separators than the unit list covers reuse its last unit.
            if (unIndex >= numUnit.Count)//超过12个逗号
            {
                unIndex = numUnit.Count - 1;
            }
            int res = str.IndexOf(",", str.IndexOf(",") + 1);
            str = str.Substring(0, res) + numUnit[unIndex];
        }
        return str;
    }
}
