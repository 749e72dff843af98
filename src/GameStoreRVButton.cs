/*
 * Store button that gives a tool of its level for watching a rewarded video. After the free-slot
 * check it needs a ready video, and only a successful view spawns the tool. No price or record
 * data is touched.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class GameStoreRVButton : GameStoreButtonBase
{
    private ToolItemBaseData m_Data;

    public static GameStoreRVButton Create(Transform parent, ToolItemBaseData data)
    {
        var gameStoreRVButton = GameLoadTool.Instantiate<GameStoreRVButton>("Store/GameStoreRVButton", parent, GameLoadTool.TransStayOption.Non);
        gameStoreRVButton.InitData(data);
        return gameStoreRVButton;
    }

    private void InitData(ToolItemBaseData data)
    {
        m_Data = data;
    }

    protected override void OnClick()
    {
        if (!CheckHaveToolView())
        {
            return;
        }
        //播放视频让玩家看
        if (GameAdsControl.Instantiate.RVIsReady)
        {
            // ShowRV reports later through this callback. Its success flag decides between
            // spawning the tool and showing a failure tip.
            GameAdsControl.Instantiate.ShowRV("商店看视频买锤子", success =>
            {
                if (success)
                {
                    m_MixtureGameControl.GenerateToolView(m_Data.ToolLevel);
                    GameTipManage.Instantiate.CreateTipPopup("购买成功！");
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
