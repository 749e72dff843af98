/*
 * Animates a hammer tool. While a break is active it loops swings between 45 and -5 degrees around
 * Z, and when blocked it bounces back and plays a parent animation. GameToolControl drives it
 * through StartBreak, StopBreak and StartShake, and shake completion goes back through the base
 * class's OnEndShakeEvent. Breaking shares GameData's CanBreakObstacle flag, which is cleared
 * while the extra quick swings after a very short press run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class GameHammerToolItem : GameToolItemBase
{

    /// <summary>
    /// Handle of the running swing loop. It is stopped and its tweens are cancelled before any new
    /// loop or shake starts, so two loops never drive the same transform.
    /// </summary>
    private Coroutine m_BreakingCoro;

    /// <summary>
    /// False until the first full swing cycle of a break ends; it decides whether a release gets
    /// the extra quick swings.
    /// </summary>
    private bool m_FirstBreak;

    /// <summary>
    /// Loop condition of Breaking. StopBreak clears it, so the loop ends after its current cycle
    /// rather than at once.
    /// </summary>
    private bool m_IsBreaking;
    /// <summary>
    /// Set from StopBreak's argument; Breaking skips the return swing while it is true.
    /// </summary>
    private bool isFinished;

    protected override void Init()
    {
        base.Init();
        transform.localPosition = Vector3.zero;
        // Rest pose: 45 degrees is the raised angle every swing returns to.
        transform.localEulerAngles = new Vector3(0, 0, 45);
    }

    public override void StartBreak()
    {
        base.StartBreak();

        if (m_BreakingCoro != null)
        {
            StopCoroutine(m_BreakingCoro);
            m_BreakingCoro = null;

            LeanTween.cancel(gameObject);
        }

        m_FirstBreak = false;
        // Obstacles can be broken again from the start of each new press.
        GameData.Instantiate.CanBreakObstacle = true;

        m_BreakingCoro = StartCoroutine(Breaking());
    }

    /// <summary>
    /// Each cycle swings down to -5 over aniSpeed seconds and back up to 45 over the same time. If
    /// the press ends during the first cycle, breaking is disabled and two extra swings at half the
    /// time run before it is re-enabled. For aniSpeed 0.4, that adds four 0.2 s tweens, 0.8 s in
    /// all.
    /// </summary>
    private IEnumerator Breaking()
    {
        m_IsBreaking = true;
        isFinished = false;
        while (m_IsBreaking)
        {
            // Speed is 1-based, so Speed 1 reads the first entry.
            var aniSpeed = GameConfigData.ToolBreakGearsTime[GameData.Instantiate.Speed - 1];

            LeanTween.rotateZ(gameObject, -5, aniSpeed).
            setEase(LeanTweenType.easeInQuad);

            yield return new WaitForSeconds(aniSpeed);
            if (isFinished== false)
            {            
                LeanTween.rotateZ(gameObject, 45, aniSpeed).
                    setEase(LeanTweenType.easeOutQuad);
                yield return new WaitForSeconds(aniSpeed);
            }

            if (m_FirstBreak == false && !m_IsBreaking)
            {
                GameData.Instantiate.CanBreakObstacle = false;

                aniSpeed /= 2;
                LeanTween.rotateZ(gameObject, -5, aniSpeed).
                    setEase(LeanTweenType.easeInQuad);
                yield return new WaitForSeconds(aniSpeed);

                LeanTween.rotateZ(gameObject, 45, aniSpeed).
                    setEase(LeanTweenType.easeOutQuad);
                yield return new WaitForSeconds(aniSpeed);

                LeanTween.rotateZ(gameObject, -5, aniSpeed).
                    setEase(LeanTweenType.easeInQuad);
                yield return new WaitForSeconds(aniSpeed);

                LeanTween.rotateZ(gameObject, 45, aniSpeed).
                    setEase(LeanTweenType.easeOutQuad);
                yield return new WaitForSeconds(aniSpeed);

                GameData.Instantiate.CanBreakObstacle = true;
            }

            // Only the first cycle can trigger the extra swings; later releases just let the
            // current cycle end.
            m_FirstBreak = true;
        }
    }

    /// <summary>
    /// With false, the running cycle finishes its swing. With true, the coroutine stops at once,
    /// the tweens are cancelled and the hammer snaps back to 45 degrees.
    /// </summary>
    public override void StopBreak(bool finished)
    {
        base.StopBreak(finished);
        isFinished = finished;
        m_IsBreaking = false;
        if (isFinished)
        {
            if (m_BreakingCoro != null)
            {
                StopCoroutine(m_BreakingCoro);
                m_BreakingCoro = null;

                LeanTween.cancel(gameObject);
            }
            transform.localEulerAngles = new Vector3(0, 0, 45);
        }
    }

    /// <summary>
    /// Bounces back to the rest angle while the parent Animator plays "block" for half of
    /// ToolShakeWaitTime. The Animator is then disabled, and after the other half StopShake reports
    /// completion to the owner.
    /// </summary>
    IEnumerator shake()
    {
        LeanTween.rotateZ(gameObject, 45, GameConfigData.ToolShakeBaseTime).setEase(LeanTweenType.easeOutBounce);
        var anim = GetComponentInParent<Animator>();
        anim.enabled= true;
        anim.Play("block");
        yield return new WaitForSeconds(GameConfigData.ToolShakeWaitTime/2);
        anim.enabled = false;
        yield return new WaitForSeconds(GameConfigData.ToolShakeWaitTime / 2);
        StopShake();
    }

    public override void StartShake()
    {
        base.StartShake();
        // An interrupted swing is dropped so that the bounce tween alone drives the rotation.
        if (m_BreakingCoro != null)
        {
            StopCoroutine(m_BreakingCoro);
            m_BreakingCoro = null;

            LeanTween.cancel(gameObject);
        }

        StartCoroutine(shake());
    }

}
