/*
 * Pulses the object's scale between 1 and 1.2 in an endless ping-pong loop while enabled, starting
 * from scale 1 and cancelling the tween on disable.
 */
using UnityEngine;

public class GameTrayEffect :MonoBehaviour
{
    private void OnEnable()
    {
        ShowEffect();
    }

    private void ShowEffect()
    {
        transform.localScale = Vector3.one;
        LeanTween.scale(gameObject, Vector3.one * 1.2f, 1f).setEase(LeanTweenType.easeInBounce).setLoopPingPong(-1);
    }

    private void OnDisable()
    {
        LeanTween.cancel(gameObject);
    }
}
