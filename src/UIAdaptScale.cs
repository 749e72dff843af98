/*
 * Sets the local scale of several target objects to the value listed for a given screen ratio.
 */
using Game;
using UnityEngine;

[System.Serializable]
public class UIRatioScale
{
    public ScreenRatio ratio;
    public Vector3 scale;
}

[System.Serializable]
public class UIAdaptScale : IUIAdaptItem
{
    public GameObject[] targets;

    public UIRatioScale[] Scales;

    public override void UpdateUI(ScreenRatio ratio)
    {
        Debug.LogError("~~~~~~~~ ratio : " + ratio);
        // Only the first matching entry is applied, to every non-null target; if no entry matches,
        // nothing changes. The ratio is logged at error severity on every call.
        foreach (var item in this.Scales)
        {
            if (item.ratio == ratio)
            {
                foreach (var target in this.targets) 
                {
                    if (target != null)
                    {
                        target.transform.localScale = item.scale;
                    }
                }
                return;
            }
        }
    }
}
