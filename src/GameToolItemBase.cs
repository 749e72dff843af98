/*
 * Base class for tool items. Unity's Start calls the virtual Init, and subclasses override the
 * break and shake hooks, which do nothing here. Subclasses call StopShake to fire OnEndShakeEvent,
 * which GameToolControl sets when it loads the tool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zalvivia;

public class GameToolItemBase : MonoBehaviour
{
    protected bool m_ItemShakeing;

    public Action OnEndShakeEvent;

    [SerializeField]
    private Transform m_ExplosionPoint;

    void Start()
    {
        Init();
    }

    protected virtual void Init()
    {

    }

    public virtual void StartBreak()
    {
    }

    public virtual void StopBreak(bool finished)
    {
    }

    public virtual void StartShake()
    {
    }

    protected void StopShake()
    {
        if (OnEndShakeEvent != null)
        {
            OnEndShakeEvent();
        }
    }

    /// <summary>
    /// Coroutine that tweens the tool to 0 degrees and waits out the 0.3 s tween.
    /// </summary>
    public IEnumerator FinishedLevel()
    {
        LeanTween.rotateZ(gameObject, 0, 0.3f).setEase(LeanTweenType.easeInQuad);
        
        yield return new WaitForSeconds(0.3f);
    }

    public Transform ExplosionPoint
    {
        get { return m_ExplosionPoint; }
    }
}
