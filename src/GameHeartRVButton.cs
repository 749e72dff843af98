/*
 * On click, plays a rewarded video if one is ready and adds two hearts when it succeeds. Otherwise
 * it shows a tip popup, either for failed playback or while the video is still loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameHeartRVButton : GameUINormalButton
{
    private const int OnceHeartCount = 2;
    protected override void OnClick()
    {
        if (GameAdsControl.Instantiate.RVIsReady)
        {
            GameAdsControl.Instantiate.ShowRV("看视频获得复活X2", delegate (bool success)
            {
                if (success)
                {
                    GameHeartRecordData.Instantiate.AddHeart(OnceHeartCount);
                    Debug.LogError("购买成功！！！");
                }
                else
                {
                    GameTipManage.Instantiate.CreateTipPopup("视频播放失败");
                }
            });
        }
        else
        {
            GameTipManage.Instantiate.CreateTipPopup("视频加载中，请稍后");
        }
    }
}
