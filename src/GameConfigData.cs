/*
 * Holds game-wide tuning values as static fields: offline display limits, session reset time, ad
 * timing, scoring ranges, starting coins, blast settings, and per-gear times and speeds for the
 * tool and items. The two gear arrays each hold five entries, so gear indexes run from 0 to 4.
 */
using UnityEngine;

public class GameConfigData
{
    /// <summary>
    /// These are static fields, not constants, so any code can change them at runtime and every
    /// later reader sees the new value.
    /// </summary>
    public static int SHOW_OFFLINE_LIMIT_MIN_TIME = 1;
    /// <summary>
    /// Paired with the minimum above to form the range used for offline display.
    /// </summary>
    public static int SHOW_OFFLINE_LIMIT_MAX_TIME = 120;
    public static int NEW_SESSION_TIME = 2;//重置会话时间hour
    public static int SHOW_INTERSITITIAL_AFTER_LEVEL = 5;

    public static int UNLOCK_ITEM_RV_LIMIT_MIN = 5;
    //插屏广告弹出间隙
    public static float INTERSITITIAL_TIME = 1.5f;
    //初始分数
    public static int InitScore=0;
    //初始难度等级
    public static int InitLevel = 1;
    //难度每增加一级，需击打的次数
    public static float LevelHitMaxCount = 160;
    //随机的死亡路程总概率
    public static int DeathRate=100;
    //障碍单独成块，声波的取值范围单独指定
    public static int[] ObstacleIntervals = new int[] { 4, 5, 7, 5, 4, 3 };
    //针对可击打物品：最小值
    public static int OnceMinScore = 20;
    //针对可击打物品：最大值
    public static int OnceMaxScore = 45;
    //玩家初始金额
    public static int InitCoin=10000;
    //正常游戏胜利奖励
    public static int BaseWinCoin=25;
    //工具被破坏挡次数档位对应时间集合，第一项为基础时间，第二项为当前档位[0-4]，越往后一共，时间越短。
    public static float[] ToolBreakGearsTime = new float[] { 0.08f, 0.07f, 0.06f, 0.05f, 0.045f };


    //工具的晃动基础时间，参数的X,Y,Z丛下往上，分别对应0~0.025,0.025~0.05,0.05~0.1
    public static float ToolShakeBaseTime = 0.1f;
    //每次开始晃动的等待时间
    public static float ToolShakeWaitTime = 1f;
    //物品旋转生成档位对应速度集合（全局），最大值不可超过270，因为旋转中心角度差值270
    public static float[] ItemGlobalGearsSpeed = new float[] { 1f, 1.25f, 1.5f, 1.75f, 2f };

    //爆炸特效半径
    public static float ItemBlastRadius = 0.15f;
    //爆炸力度参数
    public static float ItemBlastPower = 200f;
}
