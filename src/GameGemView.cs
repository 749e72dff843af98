/*
 * Shows the player's gem total and redraws it on Start and on every enable. From Start until
 * destruction it listens to GameActionLibrary.OnChangeGem: an increase restarts a short pulse that
 * swaps the number at its peak, and a decrease redraws at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameGemView : MonoBehaviour
{
    [SerializeField]
    private Text m_GemTxt;

    [SerializeField]
    private Transform m_IconTrans;

    private Coroutine m_GemEffectCoro = null;

    void Start()
    {
        UpdateGem();
        GameActionLibrary.OnChangeGem += ChangeGem;
    }

    private void OnDestroy()
    {
        GameActionLibrary.OnChangeGem -= ChangeGem;
    }

    void OnEnable()
    {
        UpdateGem();
    }

    public Vector3 IconPos
    {
        get
        {
            return m_IconTrans.position;
        }
    }

    private void ChangeGem(bool isUp)
    {
        // Changes are ignored while this object is disabled, and OnEnable redraws the total when
        // it comes back.
        if (!this.gameObject.activeSelf)
            return;

        if (isUp)
        {
            if (m_GemEffectCoro != null)
            {
                StopCoroutine(m_GemEffectCoro);
                m_GemEffectCoro = null;
            }

            // StartCoroutine needs the object active in the hierarchy, so under an inactive parent
            // the pulse is skipped.
            if (this.gameObject.activeInHierarchy)
                m_GemEffectCoro = StartCoroutine(ShowGemEffect());
        }
        else
        {
            UpdateGem();
        }
    }

    private void UpdateGem()
    {
        m_GemTxt.text = GameData.Instantiate.GetNumStr(GameGemRecordData.Instantiate.Gem);
    }

    public IEnumerator ShowGemEffect()
    {
        // The text changes at 0.15 s, after the 0.1 s scale-up, so it updates while enlarged.
        LeanTween.scale(m_GemTxt.gameObject, Vector3.one * 1.2f, 0.1f);
        yield return new WaitForSeconds(0.15f);
        UpdateGem();
        LeanTween.scale(m_GemTxt.gameObject, Vector3.one, 0.1f);
        yield return new WaitForSeconds(0.1f);
    }
}
