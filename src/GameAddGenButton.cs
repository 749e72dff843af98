/*
 * Button that, on click, plays a rewarded video when one is loaded. A successful view grants 50
 * gems and flies a "+50" gem effect from the popup layer's center to the gem counter icon. A
 * failed view, or an ad that is not ready yet, shows a tip popup instead.
 */
using UnityEngine;

public class GameAddGenButton : GameUINormalButton  {

    protected override void OnClick()
    {
        base.OnClick();

        if (GameAdsControl.Instantiate.RVIsReady)
        {
            GameAdsControl.Instantiate.ShowRV("看视频加宝石", (success) => {
                if (success)
                {
                    GameGemRecordData.Instantiate.AddGem(50);
                    GameGemMulitEffect.Create(GamePopupParent.Instantiate.transform, Vector3.zero, GamePopupParent.Instantiate.GemView.IconPos, MoneyType.Gem, "+50");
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
