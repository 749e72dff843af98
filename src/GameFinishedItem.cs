/*
 * An item that, on player trigger contact, first runs the base notification and then starts a
 * timed effect: after 0.45 seconds it enables and restarts the button animation, and 0.02 seconds
 * later it plays the particle system.
 */
using UnityEngine;
using System.Collections;
using Zalvivia;

public class GameFinishedItem : GameItemBase
{
  


    [SerializeField] ParticleSystem m_ParticleSystem;


    [SerializeField] Transform m_BtnTrans;

    protected override void TriggerEnter(Collider collider)
    {
        base.TriggerEnter(collider);


        StartCoroutine(ShowFinishedEffect());
    }


    IEnumerator ShowFinishedEffect()
    {
        yield return new WaitForSeconds(0.45f);
        Animator animator = m_BtnTrans.GetComponent<Animator>();

        animator.enabled = true;
        animator.Play("button", 0, 0);

        yield return new WaitForSeconds(0.02f);
        m_ParticleSystem.Play();
        yield return new WaitForSeconds(2f);
    }
}
