/*
 * Runs once in Awake and moves chosen elements down on screens narrower than the width/height
 * threshold: Transforms go 68 units lower, and RectTransforms have their top edge lowered by 68.
 * Later resolution changes are not tracked.
 */
using UnityEngine;

public class GameAdaptControl : MonoBehaviour
{
    [SerializeField]
    private System.Collections.Generic.List<Transform> m_Trans;

    [SerializeField]
    private System.Collections.Generic.List<RectTransform> m_RectTrans;

    [SerializeField]
    private System.Collections.Generic.List<Transform> m_MixTrans;

    void Awake()
    {
        // For example, 1080x2340 gives about 0.46, which is below the threshold, so the shift
        // applies; 1080x1920 gives 0.5625 and is left alone.
        if((float)Screen.width / Screen.height < 0.55625f)
        {
            foreach(var item in this.m_Trans)
            {
                item.localPosition -= new Vector3(0, 68, 0);
            }

            foreach(var item in this.m_RectTrans)
            {
                Debug.LogError("~~~~~~~~~~~~" + item.rect.height);
                // Lowering offsetMax.y moves the top edge while the bottom stays put, so the rect
                // becomes 68 units shorter.
                item.offsetMax -= new Vector2(0, 68);
            }
        }

        foreach (var item in this.m_RectTrans)
        {
            Debug.LogError("~~~~~~~~~~~~" + item.rect.height);
         
        }

    }
}
