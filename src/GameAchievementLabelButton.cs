using UnityEngine;

/// <summary>
/// Red dot is shown while an achievement reward can be collected, and refreshed on each change
/// event.
/// </summary>
public class GameAchievementLabelButton : GameLabelButton 
{
    protected override void Init()
    {
        base.Init();
        OnReadPointChange();
        GameActionLibrary.OnChangeAchievementLabelRedPoint += OnReadPointChange;
    }

	void OnDestroy () 
    {
        GameActionLibrary.OnChangeAchievementLabelRedPoint -= OnReadPointChange;
	}

    void OnReadPointChange()
    {
        SetRedPoint(GameGLDData.Instantiate.AchievementDatas.HaveAchievementReceive);
    }
}
