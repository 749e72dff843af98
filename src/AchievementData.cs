/*
 * Holds a serialized list of achievement definitions in a ScriptableObject asset and answers
 * queries against it. ID lookups go through a dictionary that is built from the list the first
 * time it is read. The type searches and the receivable check instead walk the list in order and
 * ask GameTaskRecordData for each achievement's recorded status.
 */
using System.Collections.Generic;
using UnityEngine;

//成就数据持久化类
public class AchievementData : ScriptableObject
{
    /// <summary>
    /// Cache filled from m_AchievementDatas on first read and never rebuilt, so list changes made
    /// after that read do not show up in ID lookups.
    /// </summary>
    private Dictionary<int, GameAchievementData> m_AchievementDatasDic;

    public Dictionary<int, GameAchievementData> AchievementDatasDic
    {
        get
        {
            if (m_AchievementDatasDic == null)
            {
                m_AchievementDatasDic = new Dictionary<int, GameAchievementData>();
                // The first entry for an ID wins; later entries with the same ID are skipped, so a
                // repeated ID never throws but cannot be reached by ID.
                foreach (var item in m_AchievementDatas)
                {
                    if (!m_AchievementDatasDic.ContainsKey(item.ID))
                    {
                        m_AchievementDatasDic.Add(item.ID, item);
                    }
                }
            }
            return m_AchievementDatasDic;
        }
    }

    /// <summary>
    /// Returns null instead of throwing when the ID is absent.
    /// </summary>
    public GameAchievementData GetAchievementData(int id)
    {
        if (AchievementDatasDic.ContainsKey(id))
        {
            return AchievementDatasDic[id];
        }
        return null;
    }

    /// <summary>
    /// 获取当前 活跃（0状态）的成就
    /// </summary>
    public GameAchievementData GetActivityAchievement(TaskCategoryType type)
    {
        // List order decides the result: the first achievement of the given type whose recorded
        // status equals DialyStatus.NoTask is returned, or null if none matches.
        foreach (var item in m_AchievementDatas)
        {
            if (item.Type == type && GameTaskRecordData.Instantiate.GetAchievementStatus(item.ID) == (int)DialyStatus.NoTask)
            {
                return item;
            }
        }
        return null;
    }

    public GameAchievementData GetNoStartAchievement(TaskCategoryType type)
    {
        foreach (var item in m_AchievementDatas)
        {
            // The same lookup, but for NoStart.
            if (item.Type == type && GameTaskRecordData.Instantiate.GetAchievementStatus(item.ID) == (int)DialyStatus.NoStart)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Serialized source list, and its order is the order that both type searches follow.
    /// </summary>
    public List<GameAchievementData> m_AchievementDatas = new List<GameAchievementData>();

    public bool HaveAchievementReceive
    {
        get
        {
            bool have = false;
            // The loop keeps going after a match. The result is true if any achievement is Tasking.
            foreach (var item in m_AchievementDatas)
            {
                if (GameTaskRecordData.Instantiate.GetAchievementStatus(item.ID) == (int)DialyStatus.Tasking)
                {
                    have = true;
                }
            }
            return have;
        }
    }
}

[System.Serializable]
public class GameAchievementData
{
    public int ID;
    public TaskCategoryType Type;
    public int Condition;
    public int Gem;
    public string Description;
}
