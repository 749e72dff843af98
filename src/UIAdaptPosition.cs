/*
 * Moves one target object to the local position listed for the given screen ratio.
 */
using Game;
using UnityEngine;

[System.Serializable]
public class UIRatioPosition
{
    public ScreenRatio ratio; 
    public Vector3 postion;
}

public class UIAdaptPosition : IUIAdaptItem
{
    public GameObject target;

    public UIRatioPosition[] Positions;

    public override void UpdateUI(ScreenRatio ratio)
    {
        if (this.target == null) return;
        // The first entry whose ratio matches wins and the loop stops; with no match, or no
        // target, the position stays unchanged.
        foreach (var item in this.Positions)
        {
            if (item.ratio == ratio)
            {
                this.target.transform.localPosition = item.postion;
                return;
            }
        }
    }
}
