/*
 * Speed-boost button. While GameRecordData.GlodSpeedTime is nonzero, it shows particles and a
 * countdown that a coroutine lowers by one each second. When the time reaches zero,
 * ChangeStatus(false) resets GlodSpeed to 100 and shows the idle label. Clicking while boosted
 * does nothing; otherwise it opens GameSpeedPopup and passes itself to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameMixtureSpeedButton : GameUINormalButton
{
    private bool m_Accelerate;
    private Coroutine m_ShowTimeCoro;

    [SerializeField] private ParticleSystem m_ParticleSystem;
    [SerializeField] private GameObject m_SpeedTxtObj;
    [SerializeField] private Text m_TimeTxt;
    [SerializeField] private GameGlodSpeedView m_SpeedView;

    protected override void Start()
    {
        base.Start();
        // On first activation OnEnable runs before Start, so this is a second call. The null check
        // on m_ShowTimeCoro keeps it from starting a second countdown.
        ChangeStatus(GameRecordData.Instantiate.GlodSpeedTime != 0);
    }

    private void OnEnable()
    {
        ChangeStatus(GameRecordData.Instantiate.GlodSpeedTime != 0);
    }

    /// <summary>
    /// Stopping the countdown clears the handle so the next OnEnable starts a fresh one. The
    /// remaining seconds stay in GlodSpeedTime.
    /// </summary>
    private void OnDisable()
    {
        if (m_ShowTimeCoro!=null)
        {
            StopCoroutine(m_ShowTimeCoro);
            m_ShowTimeCoro = null;
        }
    }

    public void ChangeStatus(bool status)
    {
        m_Accelerate = status;
        m_SpeedView.UpdateSpeed();
        if (m_Accelerate)
        {
            m_ParticleSystem.Play();
            GameActionLibrary.OnChangeMinSpeedGlod?.Invoke();
            m_TimeTxt.gameObject.SetActive(true);
            m_SpeedTxtObj.SetActive(false);
            if (m_ShowTimeCoro == null)
            {
                m_ShowTimeCoro = StartCoroutine(ShowTime());
            }
        }
        else
        {
            // Listeners are notified before GlodSpeed is reset to 100, so at that moment they
            // still read the boosted value.
            GameActionLibrary.OnChangeMinSpeedGlod?.Invoke();
            m_ParticleSystem.Stop();
            GameRecordData.Instantiate.GlodSpeed = 100;
            m_TimeTxt.gameObject.SetActive(false);
            m_SpeedTxtObj.SetActive(true);
        }
    }

    private void UpdateUI()
    {
        // For example, 125 seconds gives min 2 and sec 5, which displays as "00:02:05".
        int min = (int)GameRecordData.Instantiate.GlodSpeedTime / 60;
        int sec = (int)GameRecordData.Instantiate.GlodSpeedTime % 60;
        m_TimeTxt.text = string.Format("00:{0:D2}:{1:D2}", min, sec);
    }

    private IEnumerator ShowTime()
    {
        while (GameRecordData.Instantiate.GlodSpeedTime != 0)
        {
            yield return new WaitForSeconds(1);
            GameRecordData.Instantiate.GlodSpeedTime--;
            UpdateUI();
        }
        // The handle is cleared before ChangeStatus(false) so that a later ChangeStatus(true) can
        // start a new countdown.
        m_ShowTimeCoro = null;
        ChangeStatus(false);
    }

    protected override void OnClick()
    {
        if (m_Accelerate)
        {
            return;
        }
        GameSpeedPopup.Create(GamePopupParent.Instantiate.transform,this);
    }
}
