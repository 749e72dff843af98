/// <summary>
/// Shared game enums that map breakable kinds, game phases, items, store and task tabs, locks,
/// currencies, revival options, tool states and tutorial tips to fixed integers, so stored or
/// compared values depend on each member's number rather than its position.
/// </summary>
public enum BreakItemType {
    Type_Item = 0,
    Type_NormalObstacle = 1,
    Type_DeathObstacle = 2,
    Type_Treasure = 3
}

public enum GameStatus {
    None,
    Init,
    Play,
    Finished
}

/// <summary>
/// Numbering starts at 1, so default(ItemCategoryId), which is 0, names no member.
/// </summary>
public enum ItemCategoryId {
    Category_001 = 1,
    Category_002,
    Category_003,
    Category_004,
}

public enum ItemId
{
    /// <summary>
    /// None is -1, so default(ItemId) is item_001 rather than None.
    /// </summary>
    None = -1,
    item_001 = 0,
    item_002,
    item_003,
    item_004,
    item_005,
    item_006,
    item_007,
    item_008,
    item_009,
    /// <summary>
    /// Each tens block restarts explicitly, so item_0NM has the value N*10 + M - 1: item_015 is 14,
    /// and 9, 19 and 29 name no member.
    /// </summary>
    item_011 = 10,
    item_012,
    item_013,
    item_014,
    item_015,
    item_016,
    item_017,
    item_018,
    item_019,
    item_021 = 20,
    item_022,
    item_023,
    item_024,
    item_025,
    item_026,
    item_027,
    item_028,
    item_029,
    item_031 = 30,
    item_032,
    item_033,
    item_034,
    item_035,
    item_036,
    item_037,
    item_038,
    item_039
}

public enum ItemType {
    Fragile,
    Sturdy,
    Firm,
    Treasure,
    Finished,
    Reward
}

public enum LabelType
{
    None = 0,
    Store_Hammer = 1,
    Store_Shard = 2,
    Task_CheckIn = 3,
    Task_Daily = 4,
    Task_Achievement = 5,
}

public enum LevelType
{
    Type_Tutorial = 0,
    Type_Normal = 1,
    Type_Reward = 2,
}

public enum LockType
{
    None = 0,
    RV = 1,
    Coin = 2,
}

public enum MixtureViewIndex {
    Index_1 = 1,
    Index_2,
    Index_3,
    Index_4,
    Index_5,
    Index_6,
    Index_7,
    Index_8,
    Index_9,
    Index_10,
    Index_11,
    Index_12
}

public enum MoneyType
{
    Glod = 0,
    Gem = 1,
}

public enum ReplaceResult
{
    Error = 0,
    Replace = 1,
    Mixture = 2,
}

public enum RevivalType
{
    RV = 0,
    Heart = 1,
}

public enum TaskCategoryType
{
    Task_Level = 0,
    Task_Mix = 1,
    Task_RV = 2,
    Task_Break = 3,
    Task_Gem = 4,
}

public enum ToolStatus
{
    None,
    Breaking,
    Shakeing
}

public enum TutorialTipType {
    Type_1 = 0,
    Type_2 = 1,
    Type_3 = 2,
    Type_4 = 3,
    Type_5 = 4,
    Type_6 = 5,
    Type_7 = 6
}

public enum TaskStatus
{
    NoActivate = 0,
    Completed = 1,
    IsComplete = 3
}

public enum DialyStatus
{
    NoTask = 0,
    Tasking = 1,
    Received = 2,
    NoStart = 3
}
