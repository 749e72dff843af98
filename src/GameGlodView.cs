/*
 * Displays the player's gold total. Start subscribes ChangeGlod to GameActionLibrary.OnChangeGlod
 * and OnDestroy unsubscribes it. An increase runs a scale-up, update and scale-down pulse, and a
 * decrease refreshes the text at once. ShowOnPopup toggles the Canvas sorting override so the
 * counter can draw above popups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameGlodView : MonoBehaviour
{
    [SerializeField] private Text m_GlodTxt;
    [SerializeField] Transform m_IconTrans;
    public Vector3 IconPos { get => m_IconTrans.position; }
    /// <summary>
    /// 刷新矿产协程
    /// </summary>
    private Coroutine m_GlodEffectCoro;

    Canvas m_Canvas;
    void Start()
    {
        // m_Canvas is assigned only here, so calling ShowOnPopup before Start, or on an object
        // without a Canvas, throws NullReferenceException.
        m_Canvas = GetComponent<Canvas>();
        UpdateGlod();
        GameActionLibrary.OnChangeGlod += ChangeGlod;
    }
    private void OnDestroy()
    {
        GameActionLibrary.OnChangeGlod -= ChangeGlod;
    }
    private void OnEnable()
    {
        UpdateGlod();
    }
    /// <summary>
    ///  设置排序覆盖
    /// </summary>
    /// <param name="show"></param>
    public void ShowOnPopup(bool show)
    {
        m_Canvas.overrideSorting = show;
    }
    /// <summary>
    /// 矿产数量改变更新UI
    /// </summary>
    /// <param name="isUp">如果增加显示动态效果</param>
    private void ChangeGlod(bool isUp)
    {
        if (isUp)
        {
            // Stops any pulse still running, so rapid increases restart the effect instead of
            // overlapping it.
            if (m_GlodEffectCoro != null)
            {
                StopCoroutine(m_GlodEffectCoro);
                m_GlodEffectCoro = null;
            }
            // A coroutine cannot start on an inactive object, so increases while hidden are
            // skipped; OnEnable shows the current value when the object returns.
            if (gameObject.activeInHierarchy)
            {
                m_GlodEffectCoro =StartCoroutine(ShowGlodEffect());
            }
        }
        else
        {
            UpdateGlod();
        }
    }
    /// <summary>
    /// 刷新界面UI
    /// </summary>
    private void UpdateGlod()
    {
        m_GlodTxt.text = GameData.Instantiate.GetNumStr(GameGlodRecordData.Instantiate.Glod);
    }
    /// <summary>
    /// 数量更新时的动画效果
    /// </summary>
    /// <returns></returns>
    public IEnumerator ShowGlodEffect()
    {
        LeanTween.scale(m_GlodTxt.gameObject, Vector3.one * 1.2f, 0.1f);
        // Waits a little longer than the 0.1 s tween, so the new number appears once the text has
        // grown.
        yield return new WaitForSeconds(0.15f);
        UpdateGlod();
        LeanTween.scale(m_GlodTxt.gameObject, Vector3.one, 0.1f);
        yield return new WaitForSeconds(0.1f);
    }

}
