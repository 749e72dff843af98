/*
 * Adapts UI pieces to the current screen ratio. Each IUIAdaptItem subclass applies its own change
 * in UpdateUI, which runs from Awake and/or Start depending on its flags. UIAdapterControl
 * reapplies a list of items on demand from one reading of GameScreen.Ratio.
 */
using Game;
using UnityEngine;

public abstract class IUIAdaptItem : MonoBehaviour
{
    public bool PlayOnAwake = false;
    public bool PlayOnStart = true;

    public abstract void UpdateUI(ScreenRatio ratio);

    private void Awake()
    {
        if (this.PlayOnAwake)
        { 
            this.UpdateUI(GameScreen.Ratio);
        }
    }
    void Start()
    {
        if (this.PlayOnStart)
        {
            this.UpdateUI(GameScreen.Ratio);
        }
    }
}

public class UIAdapterControl : MonoBehaviour
{
    public IUIAdaptItem[] m_AdaptItems;

    public void UpdateUI()
    {
        var ratio = GameScreen.Ratio;
        // Every slot in the array must be assigned; a null array or entry throws here and stops
        // the items after it.
        foreach (var item in this.m_AdaptItems)
        {
            item.UpdateUI(ratio);
        }
    }
}
