/*
 * Keeps per-day gem rewards in a ScriptableObject asset and looks them up by day number through a
 * dictionary built once from the list on first access. A day that is missing yields null.
 */
using System.Collections.Generic;
using UnityEngine;

//每日数据持久化类
public class DialyData : ScriptableObject
{
    private Dictionary<int, GameDialyData> m_DialyDataDic;

    public Dictionary<int, GameDialyData> DialyDataDic
    {
        get
        {
            if (m_DialyDataDic == null)
            {
                m_DialyDataDic = new Dictionary<int, GameDialyData>();
                foreach (var item in m_DialyDatas)
                {
                    // A repeated Day keeps the earliest list entry.
                    if (!m_DialyDataDic.ContainsKey(item.Day))
                    {
                        m_DialyDataDic.Add(item.Day, item);
                    }
                }
            }
            return m_DialyDataDic;
        }
    }

    public GameDialyData GetDialyData(int day)
    {
        if (DialyDataDic.ContainsKey(day))
        {
            return DialyDataDic[day];
        }
        return null;
    }

    public List<GameDialyData> m_DialyDatas = new List<GameDialyData>();
}

[System.Serializable]
public class GameDialyData
{
    public int Day;         //当前天数
    public int Gem;
}
