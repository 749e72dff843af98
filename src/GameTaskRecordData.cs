/*
 * Saves daily task and lifetime achievement progress in PlayerPrefs through a lazily created
 * singleton. Each getter reloads its value from PlayerPrefs, with the cached field as the default.
 * Each counter setter saves the value and marks the active task or achievement of its category
 * Completed once its Condition is reached. Raising a daily counter above zero also increments the
 * matching lifetime counter, which runs its own achievement check; gems are the exception. Setting
 * CurDialyTime starts a new day by zeroing the daily counters and the check-in reward state.
 */
using UnityEngine;
using System;


public class GameTaskRecordData
{

    static GameTaskRecordData _GameTaskRecordData;
    /// <summary>
    /// Lazily created with new on first access, like the other record data classes.
    /// </summary>
    public static GameTaskRecordData Instantiate
    {
        get
        {
            if (_GameTaskRecordData == null)
            {
                _GameTaskRecordData = new GameTaskRecordData();
            }

            return _GameTaskRecordData;
        }
    }

    #region 日常已完成数量记录
    /// <summary>
    /// Starts at MinValue and is refreshed from PlayerPrefs whenever the getter runs.
    /// </summary>
    DateTime _CurDialyTime = DateTime.MinValue;
    const string CurDialyTimeStrSaveKey = "CurDialyTimeStrSaveKey";


    /// <summary>
    /// Default streak day when nothing is saved.
    /// </summary>
    int _CurDialyCount = 1;
    const string CurDialyCountStrSaveKey = "CurDialyCountStrSaveKey";

    const string CurDialyGotStrSaveKey = "CurDialyGotStrSaveKey";
    int _CurDialyGot;



    /// <summary>
    /// 上次日常至计算时间
    /// </summary>
    public DateTime CurDialyTime
    {

        get
        {
            // Stored and parsed in the invariant culture, so a change of device language keeps it readable.
            _CurDialyTime = DateTime.Parse(PlayerPrefs.GetString(CurDialyTimeStrSaveKey, _CurDialyTime.ToString(System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);

            return _CurDialyTime;

        }
        set
        {

            // This checks the cached field, not PlayerPrefs. The daily counters are zeroed only
            // when a time is already held in memory, either from reading the getter or from an
            // earlier set.
            if (_CurDialyTime != DateTime.MinValue)
                ResetDialy();

            _CurDialyTime = value;
            // Zeroed on every set, including the first, which also raises the check-in red-point
            // event.
            CurDialyGot = 0;
            PlayerPrefs.SetString(CurDialyTimeStrSaveKey, _CurDialyTime.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
    /// <summary>
    /// 连续签到
    /// 当前天数
    /// </summary>
    public int CurDialyCount
    {
        get
        {
            _CurDialyCount = PlayerPrefs.GetInt(CurDialyCountStrSaveKey, _CurDialyCount);

            return _CurDialyCount;
        }
        set
        {
            _CurDialyCount = value;
            // Wraps a seven-day streak: setting 8 stores 1. Values of 7 or less, including 0 and
            // negatives, are kept as given.
            if (_CurDialyCount > 7)
                _CurDialyCount = 1;

            PlayerPrefs.SetInt(CurDialyCountStrSaveKey, _CurDialyCount);
        }
    }

    /// <summary>
    /// 今日签到奖励领取状态
    /// </summary>
    public int CurDialyGot
    {
        get
        {
            _CurDialyGot = PlayerPrefs.GetInt(CurDialyGotStrSaveKey, _CurDialyGot);

            return _CurDialyGot;
        }
        set
        {
            _CurDialyGot = value;
            PlayerPrefs.SetInt(CurDialyGotStrSaveKey, _CurDialyGot);

            if (GameActionLibrary.OnChangeCheckInLabelRedPoint != null)
                GameActionLibrary.OnChangeCheckInLabelRedPoint();
        }
    }



    /// <summary>
    /// Called by the CurDialyTime setter when a previous day is held in memory.
    /// </summary>
    public void ResetDialy()
    {

        // Each of these setters also runs its task check; a reset to 0 leaves the lifetime
        // achievement counters as they are.
        DialyLevelCount = 0;
        DialyMixCount = 0;
        DialyRVCount = 0;
        DialyBreakCount = 0;
        DialyGemCount = 0;


    }
    const string DialyLevelCountSaveKey = "DialyLevelCountSaveKey";
    int _DialyLevelCount;
    /// <summary>
    /// 日常：过关数
    /// </summary>
    public int DialyLevelCount
    {

        get
        {
            _DialyLevelCount = PlayerPrefs.GetInt(DialyLevelCountSaveKey, _DialyLevelCount);
            return _DialyLevelCount;
        }
        set
        {
            _DialyLevelCount = value;

            // Only the active task of this category is checked. With Condition 3, a count of 3 or
            // more writes Completed, and every later set at or above 3 writes Completed again and
            // raises the red-point event.
            GameTaskData activityTask = GameGLDData.Instantiate.TaskDatas.GetActivityTask(TaskCategoryType.Task_Level);
            if (activityTask != null && activityTask.Condition <= _DialyLevelCount)
                SetDialyTaskStatus(activityTask.ID, (int)TaskStatus.Completed);



            // Each daily rise counts one lifetime level; the daily reset to 0 counts none.
            if (value > 0)
                GameLevelCount++;
            // Saved only after the lifetime counter has been updated, so that counter's check runs
            // while the new daily value is held in memory alone.
            PlayerPrefs.SetInt(DialyLevelCountSaveKey, _DialyLevelCount);
        }
    }

    const string DialyMixCountSaveKey = "DialyMixCountSaveKey";
    int _DialyMixCount;
    /// <summary>
    /// 日常：合成数
    /// </summary>
    public int DialyMixCount
    {

        get
        {
            _DialyMixCount = PlayerPrefs.GetInt(DialyMixCountSaveKey, _DialyMixCount);
            return _DialyMixCount;
        }
        set
        {
            _DialyMixCount = value;
            // Same threshold rule as levels, applied to the active mix task.
            GameTaskData activityTask = GameGLDData.Instantiate.TaskDatas.GetActivityTask(TaskCategoryType.Task_Mix);
            if (activityTask != null && activityTask.Condition <= _DialyMixCount)
                SetDialyTaskStatus(activityTask.ID, (int)TaskStatus.Completed);

            // Same as levels: the lifetime mix counter grows by one per daily rise.
            if (value > 0)
                GameMixCount++;
            PlayerPrefs.SetInt(DialyMixCountSaveKey, _DialyMixCount);
        }
    }

    const string DialyRVCountSaveKey = "DialyRVCountSaveKey";
    int _DialyRVCount;
    /// <summary>
    /// 日常：rv数
    /// </summary>
    public int DialyRVCount
    {

        get
        {
            _DialyRVCount = PlayerPrefs.GetInt(DialyRVCountSaveKey, _DialyRVCount);
            return _DialyRVCount;
        }
        set
        {
            _DialyRVCount = value;
            // Same threshold rule, applied to the active RV task; a rise above zero also
            // increments GameRVCount.
            GameTaskData activityTask = GameGLDData.Instantiate.TaskDatas.GetActivityTask(TaskCategoryType.Task_RV);
            if (activityTask != null && activityTask.Condition <= _DialyRVCount)
                SetDialyTaskStatus(activityTask.ID, (int)TaskStatus.Completed);

            if (value > 0)
                GameRVCount++;
            PlayerPrefs.SetInt(DialyRVCountSaveKey, _DialyRVCount);
        }
    }


    const string DialyBreakCountSaveKey = "DialyBreakCountSaveKey";
    int _DialyBreakCount;
    /// <summary>
    /// 日常：打碎
    /// </summary>
    public int DialyBreakCount
    {

        get
        {
            _DialyBreakCount = PlayerPrefs.GetInt(DialyBreakCountSaveKey, _DialyBreakCount);
            return _DialyBreakCount;
        }
        set
        {
            _DialyBreakCount = value;
            // Same threshold rule, applied to the active break task, with GameBreakCount
            // incremented on each rise above zero.
            GameTaskData activityTask = GameGLDData.Instantiate.TaskDatas.GetActivityTask(TaskCategoryType.Task_Break);
            if (activityTask != null && activityTask.Condition <= _DialyBreakCount)
                SetDialyTaskStatus(activityTask.ID, (int)TaskStatus.Completed);

            if (value > 0)
                GameBreakCount++;
            PlayerPrefs.SetInt(DialyBreakCountSaveKey, _DialyBreakCount);
        }
    }

    const string DialyGemCountSaveKey = "DialyGemCountSaveKey";
    int _DialyGemCount;
    /// <summary>
    /// 日常：钻石领取
    /// </summary>
    public int DialyGemCount
    {

        get
        {
            _DialyGemCount = PlayerPrefs.GetInt(DialyGemCountSaveKey, _DialyGemCount);
            return _DialyGemCount;
        }
        set
        {
            _DialyGemCount = value;

            // Unlike the other daily counters, this one changes no lifetime counter.
            GameTaskData activityTask = GameGLDData.Instantiate.TaskDatas.GetActivityTask(TaskCategoryType.Task_Gem);
            if (activityTask != null && activityTask.Condition <= _DialyGemCount)
                SetDialyTaskStatus(activityTask.ID, (int)TaskStatus.Completed);

            PlayerPrefs.SetInt(DialyGemCountSaveKey, _DialyGemCount);
        }
    }



    string GetDialyTaskSaveKey(int id)
    {
        // One key per id; for example, id 12 gives "CurDialyTaskId12SaveKey". ResetDialy does not
        // clear these keys.
        return string.Format("CurDialyTaskId{0}SaveKey", id);
    }
    public int GetDialyTaskStatus(int id)
    {

        // Ids with no saved value read as NoActivate.
        return PlayerPrefs.GetInt(GetDialyTaskSaveKey(id), (int)TaskStatus.NoActivate);
    }
    public void SetDialyTaskStatus(int id, int status)
    {
        // Overwrites the status without looking at the previous value and raises the daily
        // red-point event on every call.
        PlayerPrefs.SetInt(GetDialyTaskSaveKey(id), status);//完成状态


        if (GameActionLibrary.OnChangeDailyLabelRedPoint != null)
            GameActionLibrary.OnChangeDailyLabelRedPoint();
    }
    #endregion

    const string GameLevelCountSaveKey = "GameLevelCountSaveKey";
    int _GameLevelCount;
    /// <summary>
    /// 游戏：过关数
    /// </summary>
    public int GameLevelCount
    {

        get
        {
            _GameLevelCount = PlayerPrefs.GetInt(GameLevelCountSaveKey, _GameLevelCount);
            return _GameLevelCount;
        }
        set
        {
            _GameLevelCount = value;
            // Only the active achievement of this category is checked, using the same Condition
            // rule as the daily tasks.
            GameAchievementData activityTask = GameGLDData.Instantiate.AchievementDatas.GetActivityAchievement(TaskCategoryType.Task_Level);
            if (activityTask != null && activityTask.Condition <= _GameLevelCount)
                SetAchievementStatus(activityTask.ID, (int)TaskStatus.Completed);

            PlayerPrefs.SetInt(GameLevelCountSaveKey, _GameLevelCount);

        }
    }

    const string GameMixCountSaveKey = "GameMixCountSaveKey";
    int _GameMixCount;

    /// <summary>
    /// 游戏：合成数
    /// </summary>
    public int GameMixCount
    {

        get
        {
            _GameMixCount = PlayerPrefs.GetInt(GameMixCountSaveKey, _GameMixCount);
            return _GameMixCount;
        }
        set
        {
            _GameMixCount = value;
            // Mix achievement check; this setter is reached through DialyMixCount rises as well as
            // direct sets.
            GameAchievementData activityTask = GameGLDData.Instantiate.AchievementDatas.GetActivityAchievement(TaskCategoryType.Task_Mix);
            if (activityTask != null && activityTask.Condition <= _GameMixCount)
                SetAchievementStatus(activityTask.ID, (int)TaskStatus.Completed);


            PlayerPrefs.SetInt(GameMixCountSaveKey, _GameMixCount);
        }
    }

    const string GameRVCountSaveKey = "GameRVCountSaveKey";
    int _GameRVCount;
    /// <summary>
    /// 游戏：rv数
    /// </summary>
    public int GameRVCount
    {

        get
        {
            _GameRVCount = PlayerPrefs.GetInt(GameRVCountSaveKey, _GameRVCount);
            return _GameRVCount;
        }
        set
        {
            _GameRVCount = value;
            // RV achievement check; each rise of DialyRVCount above zero adds one here.
            GameAchievementData activityTask = GameGLDData.Instantiate.AchievementDatas.GetActivityAchievement(TaskCategoryType.Task_RV);
            if (activityTask != null && activityTask.Condition <= _GameRVCount)
                SetAchievementStatus(activityTask.ID, (int)TaskStatus.Completed);

            PlayerPrefs.SetInt(GameRVCountSaveKey, _GameRVCount);
        }
    }


    const string GameBreakCountSaveKey = "GameBreakCountSaveKey";
    int _GameBreakCount;
    /// <summary>
    /// 游戏：打碎
    /// </summary>
    public int GameBreakCount
    {

        get
        {
            _GameBreakCount = PlayerPrefs.GetInt(GameBreakCountSaveKey, _GameBreakCount);
            return _GameBreakCount;
        }
        set
        {
            _GameBreakCount = value;
            // Break achievement check, using the same rule and the same trigger path as the other
            // lifetime counters.
            GameAchievementData activityTask = GameGLDData.Instantiate.AchievementDatas.GetActivityAchievement(TaskCategoryType.Task_Break);
            if (activityTask != null && activityTask.Condition <= _GameBreakCount)
                SetAchievementStatus(activityTask.ID, (int)TaskStatus.Completed);

            PlayerPrefs.SetInt(GameBreakCountSaveKey, _GameBreakCount);
        }
    }

    const string GameGemCountSaveKey = "GameGemCountSaveKey";
    int _GameGemCount;
    /// <summary>
    /// 游戏：钻石领取
    /// </summary>
    public int GameGemCount
    {

        get
        {
            _GameGemCount = PlayerPrefs.GetInt(GameGemCountSaveKey, _GameGemCount);
            return _GameGemCount;
        }
        set
        {
            _GameGemCount = value;

            // Gem achievement check; no daily setter increments this counter.
            GameAchievementData activityTask = GameGLDData.Instantiate.AchievementDatas.GetActivityAchievement(TaskCategoryType.Task_Gem);
            if (activityTask != null && activityTask.Condition <= _GameGemCount)
                SetAchievementStatus(activityTask.ID, (int)TaskStatus.Completed);


            PlayerPrefs.SetInt(GameGemCountSaveKey, _GameGemCount);
        }
    }



    string GetAchievementSaveKey(int id)
    {
        // For example, id 7 gives "CurAchievementId7SaveKey".
        return string.Format("CurAchievementId{0}SaveKey", id);
    }
    public int GetAchievementStatus(int id)
    {

        // The default depends on the id: ids where id % 5 == 1 (1, 6, 11 and so on) start as
        // NoActivate, and all others as IsComplete. For example, id 7 gives 7 % 5 = 2, so it reads
        // IsComplete until a status is saved.
        return PlayerPrefs.GetInt(GetAchievementSaveKey(id), id % 5 == 1 ? (int)TaskStatus.NoActivate : (int)TaskStatus.IsComplete);
    }
    public void SetAchievementStatus(int id, int status)
    {
        // Overwrites the status unconditionally and raises the achievement red-point event on
        // every call.
        PlayerPrefs.SetInt(GetAchievementSaveKey(id), status);//完成状态

        if (GameActionLibrary.OnChangeAchievementLabelRedPoint != null)
            GameActionLibrary.OnChangeAchievementLabelRedPoint();
    }

}
