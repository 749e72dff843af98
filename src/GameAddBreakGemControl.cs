/*
 * Spawns a floating gem-reward label from the AddBreakGemEffect prefab. Create instantiates it
 * under the parent, Init fills the text and caches the image, and ShowEffect animates the label
 * and then destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameAddBreakGemControl : MonoBehaviour
{
    [SerializeField] private Text m_GemTxt;
    private Image m_Icon;

    public static GameAddBreakGemControl Create(Transform parent, int gem)
    {
        var pop = GameLoadTool.Instantiate<GameAddBreakGemControl>("AddBreakGemEffect", parent, GameLoadTool.TransStayOption.Local);
        pop.Init(gem);
        return pop;
    }

    private void Init(int gem)
    {
        m_Icon = GetComponent<Image>();
        m_GemTxt.text = GameData.Instantiate.GetNumStr(gem);
        StartCoroutine(ShowEffect());
    }

    private IEnumerator ShowEffect()
    {
        // The rise to local Y 260, the growth to 1.5x and the alpha fade from 1 to 0 all run at
        // once over 0.8 s. The 0.9 s wait lets them finish before the object is destroyed.
        LeanTween.moveLocalY(gameObject, 260, 0.8f);
        LeanTween.scale(gameObject, Vector3.one * 1.5f, 0.8f);
        LeanTween.value(1, 0, 0.8f).setOnUpdate((float value) => {
            m_Icon.color = new Color(1, 1, 1, value);
            m_GemTxt.color = new Color(1, 1, 1, value);
        });
        yield return new WaitForSeconds(0.9f);
        Destroy(gameObject);
    }

}
