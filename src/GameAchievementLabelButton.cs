/*
 * Keeps the achievement tab's red dot in step with whether any achievement reward is ready to
 * receive. It listens to the change event from Init until the object is destroyed.
 */
using UnityEngine;

public class GameAchievementLabelButton : GameLabelButton 
{
    protected override void Init()
    {
        base.Init();
        // Sets the dot once right away, so it is correct before any change event arrives.
        OnRedPointChange();
        GameActionLibrary.OnChangeAchievementLabelRedPoint += OnRedPointChange;
    }

	void OnDestroy () 
    {
        GameActionLibrary.OnChangeAchievementLabelRedPoint -= OnRedPointChange;
	}

    void OnRedPointChange()
    {
        SetRedPoint(GameGLDData.Instantiate.AchievementDatas.HaveAchievementReceive);
    }
}
