/*
 * Pulses its object between scale 1 and 1.2 every 0.3 s for as long as it is enabled. Scale is
 * reset on enable because disabling cancels the tween mid-pulse.
 */
using UnityEngine;

public class GameHandTipEffect : MonoBehaviour
{
    private void OnEnable()
    {
        ShowEffect();
    }

    private void ShowEffect()
    {
        transform.localScale = Vector3.one;
        LeanTween.scale(gameObject, Vector3.one * 1.2f, 0.3f).setLoopPingPong(-1);
    }

    private void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }
}
