/*
 * Loads game configuration assets from Resources through one shared GameGLDData instance. Each
 * property loads its ScriptableObject on first access and keeps it, while level data is loaded
 * again on every call. TaskData and ToolItemData turn their serialized lists into dictionaries on
 * first access and keep the first entry for a repeated key, so later edits to those lists are not
 * picked up. ToolItemData also raises a level's saved gold and gems through the record singletons.
 * MiniGameGLD, GameTaskData and ToolItemBaseData only hold data that is filled in as asset
 * content.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GameGLDData  
{
    /// <summary>
    /// The shared instance, created on the first read of Instantiate and returned on every read
    /// after that.
    /// </summary>
    private static GameGLDData _gldData;
    /// <summary>
    /// Holds only the level most recently loaded by GetMiniGameDatas and is never read back, so it
    /// does not cache anything.
    /// </summary>
    MiniGameGLD m_MiniGameDatas;
    ToolItemData m_ToolItemDatas;
    BreakItemData m_BreakItemDatas;
    DialyData m_DialyDatas;
    TaskData m_TaskDatas;
    AchievementData m_AchievementDatas;

    public static GameGLDData Instantiate
    {
        get
        {
            if (_gldData == null)
            {
                _gldData = new GameGLDData();
            }

            return _gldData;
        }
    }

    /// <summary>
    /// Builds the path from the level number on every call without caching; for example, level 3
    /// loads "gld/Level/Level3_GLD". Resources.Load returns null when no asset of this type exists
    /// at that path.
    /// </summary>
    public MiniGameGLD GetMiniGameDatas(int level)
    {

        m_MiniGameDatas = Resources.Load<MiniGameGLD>(string.Format("gld/Level/Level{0}_GLD",level));
        return m_MiniGameDatas;
    }
    /// <summary>
    /// 获取道具数据
    /// </summary>
    public ToolItemData ToolItemDatas
    {
        get
        {
            // If the asset is missing, Resources.Load returns null, so the field stays null and
            // the load is tried again on every access. The other cached properties below work the
            // same way.
            if (m_ToolItemDatas == null)
            {
                m_ToolItemDatas = Resources.Load<ToolItemData>("gld/Item/ToolData_GLD");
            }
            return m_ToolItemDatas;
        }
    }
    /// <summary>
    /// 获取矿物
    /// </summary>
    public BreakItemData BreakItemDatas
    {
        get
        {
            if (m_BreakItemDatas == null)
            {

                m_BreakItemDatas = Resources.Load<BreakItemData>("gld/Item/ItemData_GLD");
            }
            return m_BreakItemDatas;
        }
    }
    /// <summary>
    /// 获取每日任务数据
    /// </summary>
    public DialyData DialyDatas
    {
        get
        {
            if (m_DialyDatas == null)
            {
                m_DialyDatas = Resources.Load<DialyData>("gld/Task/Dialy_GLD");
            }
            return m_DialyDatas;
        }
    }
    /// <summary>
    /// 获取任务数据
    /// </summary>
    public TaskData TaskDatas
    {
        get
        {
            if (m_TaskDatas == null)
            {
               
                m_TaskDatas = Resources.Load<TaskData>("gld/Task/Task_GLD");
            }
            return m_TaskDatas;
        }
    }
    /// <summary>
    /// 获取成就任务数据
    /// </summary>
    public AchievementData AchievementDatas
    {
        get
        {
            if (m_AchievementDatas == null)
            {
                m_AchievementDatas = Resources.Load<AchievementData>("gld/Task/Achievement_GLD");
            }
            return m_AchievementDatas;
        }
    }
}
/// <summary>
/// Per-level configuration asset returned by GameGLDData.GetMiniGameDatas.
/// </summary>
public class MiniGameGLD: UnityEngine.ScriptableObject
{
    /// <summary>
    /// 关卡等级
    /// </summary>
    public int Level;
    /// <summary>
    /// 类型
    /// </summary>
    public LevelType type;
    /// <summary>
    /// 道具个数
    /// </summary>
    public int itemCount;
    /// <summary>
    /// 障碍数量
    /// </summary>
    public int obstacleCount;
    /// <summary>
    /// 难度系数
    /// </summary>
    public float difficult;
    /// <summary>
    /// 普通障碍数量
    /// </summary>
    public int normalObstacleCount;
    /// <summary>
    /// 难度为1的障碍数量  必死障碍
    /// </summary>
    public int deathObstacleCount;
    /// <summary>
    /// 难度为1的障碍刷新概率
    /// </summary>
    public float deathObstacleRate;
    /// <summary>
    /// 隐藏特殊宝箱数量
    /// </summary>
    public int treasureCount;
    /// <summary>
    /// 隐藏特殊宝箱刷新概率
    /// </summary>
    public float treasureRate;
    /// <summary>
    /// 钻石数量
    /// </summary>
    public int gemCount;
    /// <summary>
    /// 关卡出现道具类型
    /// </summary>
    public List<BreakItemType> items;
}
public class TaskData : UnityEngine.ScriptableObject
{
    
    /// <summary>
    /// 任务数据
    /// </summary>
    public List<GameTaskData> m_TaskDatas = new List<GameTaskData>();
    /// <summary>
    /// 任务数据集合
    /// </summary>
    private Dictionary<int, GameTaskData> m_TaskDatasDic;
    /// <summary>
    /// Built once from m_TaskDatas on first access and not serialized by Unity, so it is rebuilt
    /// for each loaded instance.
    /// </summary>
    public Dictionary<int, GameTaskData> TaskDatasDic
    {
        get
        {
            if (m_TaskDatasDic == null)
            {
                m_TaskDatasDic = new Dictionary<int, GameTaskData>();
                foreach (var item in m_TaskDatas)
                {
                    // Dictionary.Add throws on a repeated key, so this check keeps the first task
                    // with a given ID and silently drops later ones.
                    if (!m_TaskDatasDic.ContainsKey(item.ID))
                    {
                        m_TaskDatasDic.Add(item.ID, item);
                    }

                }
            }
            return m_TaskDatasDic;
        }
    }
    /// <summary>
    /// 获取任务数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public GameTaskData GetTaskData(int id)
    {
        // An unknown id returns null instead of throwing.
        if (TaskDatasDic.ContainsKey(id))
        {
            return TaskDatasDic[id];
        }
        return null;
    }
    /// <summary>
    /// 获取唯一未领取任务
    /// </summary>
    /// <returns></returns>
    public GameTaskData GetActivityTask(TaskCategoryType type)
    {
        // Scans the list in order and returns the first task of the given type whose recorded
        // status is NoTask. It returns null when no task matches.
        foreach (GameTaskData item in m_TaskDatas)
        {
            if ( item.Type == type&& GameTaskRecordData.Instantiate.GetDialyTaskStatus(item.ID) == (int)DialyStatus.NoTask)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// True if any task is Tasking (ready to claim). The loop does not stop early, so every task is
    /// checked.
    /// </summary>
    public bool HaveDialyTaskReceive
    {
        get
        {
            bool isSure = false;
            foreach (GameTaskData item in m_TaskDatas)
            {
                if (GameTaskRecordData.Instantiate.GetDialyTaskStatus(item.ID) == (int)DialyStatus.Tasking)
                {
                    isSure = true;
                }
            }
            return isSure;
        }
    }
}
/// <summary>
/// Serializable so that Unity stores these entries inside TaskData's list.
/// </summary>
[Serializable]
public class GameTaskData
{
    /// <summary>
    /// 任务ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 类型
    /// </summary>
    public TaskCategoryType Type;
    /// <summary>
    /// 奖励条件
    /// </summary>
    public int Condition;
    /// <summary>
    /// 奖励钻石数量
    /// </summary>
    public int Gem;
    /// <summary>
    /// 任务描述
    /// </summary>
    public string Description;
}
public class ToolItemData : UnityEngine.ScriptableObject
{

    /// <summary>
    /// 生成次数计算公式常数
    /// </summary>
    public const float GenerateToolTimesConstant = 5.714f;
    /// <summary>
    /// 道具数据
    /// </summary>
    public List<ToolItemBaseData> m_ToolItemBaseDatas= new List<ToolItemBaseData>();
    /// <summary>
    /// 道具数据集合
    /// </summary>
    private Dictionary<int, ToolItemBaseData> m_ToolBaseDatasDic;
    /// <summary>
    /// 道具数据集合
    /// </summary>
    public Dictionary<int, ToolItemBaseData> ToolBaseDatasDic
    {
        get
        {
            if (m_ToolBaseDatasDic == null)
            {
                m_ToolBaseDatasDic = new Dictionary<int, ToolItemBaseData>();
                foreach (var item in m_ToolItemBaseDatas)
                {
                    // Keyed by ToolLevel; for a repeated level, the first entry in list order
                    // wins.
                    if (!m_ToolBaseDatasDic.ContainsKey(item.ToolLevel))
                    {
                        m_ToolBaseDatasDic.Add(item.ToolLevel, item);
                    }

                }
            }
            return m_ToolBaseDatasDic;
        }
    }
    /// <summary>
    /// 获取道具数据
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public ToolItemBaseData GetToolBaseData(int level)
    {
        if (ToolBaseDatasDic.ContainsKey(level))
        {
            return ToolBaseDatasDic[level];
        }
        // For an unknown level, this returns the entry keyed by the dictionary's Count. That is
        // the top level only when levels run 1..N with no gaps: with levels 1–10, level 15 returns
        // level 10. An empty list looks up key 0 and throws KeyNotFoundException.
        return ToolBaseDatasDic[ToolBaseDatasDic.Count];
    }
    /// <summary>
    /// 每一次增加的矿产为当前矿产 * 1000 / 5714（四舍五入）
    /// </summary>
    /// <param name="level"></param>
    public void SetCurGlod(int level)
    {
        System.Numerics.BigInteger glod = GameGlodRecordData.Instantiate.GetLevelCurGlod(level);
        // BigInteger division truncates, so this adds the whole part of glod*1000/5714. For
        // example, 100 gives 100000/5714 = 17 with remainder 2862.
        System.Numerics.BigInteger finalCurGlod = glod + glod * 1000 / 5714;
        // Rounds half up using the remainder against 5714/2 = 2857: the remainder 2862 for 100
        // adds 1, so 100 becomes 118.
        if (glod * 1000 % 5714 >= 5714 / 2)
        {
            finalCurGlod += 1;
        }
        GameGlodRecordData.Instantiate.SetLevelCurGlod(level, finalCurGlod);
    }
    public void SetCurGem(int level)
    {
        int gem = GameGemRecordData.Instantiate.GetLevelCurGem(level);
        // Reads the increase from the asset loaded by the singleton, not from this instance's
        // list. A level beyond the table uses GetToolBaseData's fallback.
        int increaseGem = GameGLDData.Instantiate.ToolItemDatas.GetToolBaseData(level).EveryIncreaseGem;
        int finalCurGem = (gem + increaseGem);
        GameGemRecordData.Instantiate.SetLevelCurGem(level, finalCurGem);
    }
    /// <summary>
    /// 当前产生道具的最大等级
    /// </summary>
    public int CurGenerateLevel
    {
        get
        {
            // Generation stays four levels below the highest tool owned, but never drops under 1.
            // For example, a maximum of 7 gives 3, and a maximum of 3 gives 1.
            int maxLevel = GameToolRecordData.Instantiate.CurToolMaxLevel - 4;
            if (maxLevel < 1)
            {
                maxLevel = 1;
            }
            return maxLevel;
        }
    }
}
/// <summary>
/// Serializable so that Unity stores these entries inside ToolItemData's list. The gold amounts are
/// kept as strings, while the gem amounts are ints.
/// </summary>
[Serializable]
public class ToolItemBaseData 
{
    /// <summary>
    /// 道具等级
    /// </summary>
    public int ToolLevel;
    /// <summary>
    /// 图标的路径
    /// </summary>
    public string IconPath;
    /// <summary>
    /// 道具的路径
    /// </summary>
    public string ItemPath;
    /// <summary>
    /// 每一秒产生的初始矿产量
    /// </summary>
    public string GoldPerSecond;
    /// <summary>
    /// 每次破罐的初始矿产量
    /// </summary>
    public string BreakOnceGlod;
    /// <summary>
    /// 每次产生的钻石
    /// </summary>
    public int InitGenerateGem;
    /// <summary>
    /// 每次增加的钻石
    /// </summary>
    public int EveryIncreaseGem;
    /// <summary>
    /// 每十秒生成的矿产
    /// </summary>
    public string InitGenerateGlod;
    /// <summary>
    /// 回收返回的矿产
    /// </summary>
    public string RecycleGlod;
    /// <summary>
    /// 大派送的等级
    /// </summary>
    public int giftLevel;
    /// <summary>
    /// 道具名
    /// </summary>
    public string ToolName;
    /// <summary>
    /// 道具描述
    /// </summary>
    public string Description;
}
