/*
 * Holds static Android settings: an analytics channel label, an app key and three numeric ad-slot
 * ids for full-screen, rewarded and banner ads.
 */
using UnityEngine;

public class GameAndroidPlatformConfigData
{
    /// <summary>
    /// TalkingData渠道标识，可根据游戏需要修改。
    /// </summary>
    public static string TalkingDataChannel = "瞬玩";
    /// <summary>
    /// 如游戏未接Ry平台可忽略此字段。
    /// </summary>
    public static string RYun_AppKey="YOUR_RYUN_APP_KEY";

    public static int FullScreenSid = 12874;  //这里添加的是Android平台的参数
    public static int RewardSid =12869;
    public static int BannerSid = 12868;
}
