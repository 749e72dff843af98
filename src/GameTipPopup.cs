/*
 * Short-lived toast. Create spawns it with no parent and starts ShowEffect, which fades the
 * background and text in over 0.3 s, holds, fades out over 0.3 s, then reports to GameTipManage
 * and destroys itself. If the toast is destroyed early, OnDestroy cancels the tweens and the
 * coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameTipPopup : MonoBehaviour
{
    [SerializeField] private Image m_BG;
    [SerializeField] private Text m_TipTxt;

    private Coroutine showCoroutine;

    public static GameTipPopup Create(string txt)
    {
        var tipPopup = GameLoadTool.Instantiate<GameTipPopup>("Tip/GameTipPopup", null, GameLoadTool.TransStayOption.Non);
        tipPopup.Init(txt);
        return tipPopup;
    }

    private void Init(string txt)
    {
        m_TipTxt.text = txt;
        // Starts fully transparent so the text does not show at full opacity before the fade-in
        // tween begins.
        m_BG.color = new Color(1, 1, 1, 0);
        m_TipTxt.color = new Color(1, 1, 1, 0);
        showCoroutine = StartCoroutine(ShowEffect());
    }

    private IEnumerator ShowEffect()
    {
        LeanTween.value(gameObject, 0, 1, 0.3f).setOnUpdate(value =>
        {
            m_BG.color = new Color(1, 1, 1, value);
            m_TipTxt.color = new Color(1, 1, 1, value);
        });
        // The 0.8 s wait counts from the start of the fade-in, so the text stays fully visible for
        // about 0.5 s.
        yield return new WaitForSeconds(0.8f);
        LeanTween.value(gameObject, 1, 0, 0.3f).setOnUpdate(value =>
        {
            m_BG.color = new Color(1, 1, 1, value);
            m_TipTxt.color = new Color(1, 1, 1, value);
        });
        yield return new WaitForSeconds(0.3f);
        // Cleared before Destroy so that OnDestroy skips its cancel path when the toast finishes
        // normally.
        showCoroutine = null;
        GameTipManage.Instantiate.ShowTipFinished(this);
        Destroy(gameObject);

    }

    private void OnDestroy()
    {
        if (showCoroutine != null)
        {
            LeanTween.cancel(gameObject);
            StopCoroutine(showCoroutine);
            showCoroutine = null;
        }
    }
}
