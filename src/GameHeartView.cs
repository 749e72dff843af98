/*
 * Displays the heart count as "X" followed by the number. Start subscribes to
 * GameActionLibrary.OnChangeHeart and OnDestroy unsubscribes. An increase replays a scale pulse
 * that updates the text at the pulse's peak, while a decrease updates it right away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameHeartView : MonoBehaviour
{
    [SerializeField] private Text m_HeartTxt;
    private Coroutine m_HeartEffectCoro;
    void Start()
    {
        UpdateHeart();
        GameActionLibrary.OnChangeHeart += ChangeHeart;
    }
    private void OnDestroy()
    {
        GameActionLibrary.OnChangeHeart -= ChangeHeart;
    }
    private void OnEnable()
    {
        UpdateHeart();
    }
    private void ChangeHeart(bool isUp)
    {
        if (isUp )
        {
            // Stopping the previous pulse first keeps rapid increases from running overlapping
            // coroutines.
            if(m_HeartEffectCoro!=null)
            {
                StopCoroutine(m_HeartEffectCoro);
                m_HeartEffectCoro = null;
            }
            m_HeartEffectCoro = StartCoroutine(ShowHeartEffect());
        }
        else
        {
            UpdateHeart();
        }
    }
    private void UpdateHeart()
    {
        m_HeartTxt.text = "X" + GameHeartRecordData.Instantiate.Heart.ToString();
    }
    public IEnumerator ShowHeartEffect()
    {
        LeanTween.scale(m_HeartTxt.gameObject, Vector3.one * 1.2f, 0.1f);
        // Waits 0.15 s, longer than the 0.1 s scale-up, so the count changes once the text is
        // enlarged.
        yield return new WaitForSeconds(0.15f);
        UpdateHeart();
        LeanTween.scale(m_HeartTxt.gameObject, Vector3.one, 0.1f); 
        yield return new WaitForSeconds(0.1f);
    }
}
