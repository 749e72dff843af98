/*
 * Shows a short-lived gold-gain label from the AddGlod prefab. It rises 80 units over 0.7 s,
 * starts fading at 0.5 s for 0.2 s, and then removes itself through DestroyObj.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameAddGlodControl : MonoBehaviour
{
    private Image m_IconImg;

    [SerializeField]private Text m_GlodTxt;
    private bool m_Destory;


    public static GameAddGlodControl Create(Transform parent, System.Numerics.BigInteger glod)
    {
        var pop = GameLoadTool.Instantiate<GameAddGlodControl>("AddGlod", parent, GameLoadTool.TransStayOption.Local);
        pop.Init(glod);
        return pop;
    }

    private void Init(System.Numerics.BigInteger glod)
    {
        m_IconImg = GetComponent<Image>();
        m_GlodTxt.text = GameData.Instantiate.GetNumStr(glod);
        StartCoroutine(ShowEffect());
    }

    private IEnumerator ShowEffect()
    {
        LeanTween.moveLocalY(gameObject, 80, 0.7f);
        yield return new WaitForSeconds(0.5f);
        LeanTween.value(gameObject,1,0,0.2f).setOnUpdate((float value)=> {
            m_IconImg.color = new Color(1, 1, 1, value);
            m_GlodTxt.color = new Color(1, 1, 1, value);
        });
        yield return new WaitForSeconds(0.2f);
        DestroyObj();
    }

    /// <summary>
    /// m_Destory makes removal run only once. Destroy triggers OnDisable, which calls back here,
    /// and a label disabled early (for example, along with its parent) is removed at once rather
    /// than left mid-animation.
    /// </summary>
    private void DestroyObj()
    {
        if (m_Destory)
        {
            return;
        }
        m_Destory = true;
        Destroy(gameObject);
    }

    private void OnDisable()
    {
        DestroyObj();
    }
}
