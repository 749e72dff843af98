/*
 * Spawns a floating gold-reward label from the AddBreakGlodEffect prefab. It follows the same
 * Create, Init and ShowEffect path as the gem version, but takes a BigInteger amount so very large
 * gold values still format through GetNumStr.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameAddBreakGlodControl : MonoBehaviour
{
    [SerializeField] private Text m_GlodTxt;
    private Image m_Icon;

    public static GameAddBreakGlodControl Create(Transform parent, System.Numerics.BigInteger glod)
    {
        var pop = GameLoadTool.Instantiate<GameAddBreakGlodControl>("AddBreakGlodEffect", parent, GameLoadTool.TransStayOption.Local);
        pop.Init(glod);
        return pop;
    }

    private void Init(System.Numerics.BigInteger glod)
    {
        // m_Icon is fetched before the coroutine starts because the fade callback writes its color
        // on every tween update.
        m_Icon = GetComponent<Image>();
        m_GlodTxt.text = GameData.Instantiate.GetNumStr(glod);
        StartCoroutine(ShowEffect());
    }

    private IEnumerator ShowEffect()
    {
        // The label climbs 260 units, scales to 1.5x and fades out over 0.8 s, then is destroyed
        // 0.1 s after the tweens end.
        LeanTween.moveLocalY(gameObject, 260, 0.8f);
        LeanTween.scale(gameObject, Vector3.one * 1.5f, 0.8f);
        LeanTween.value(1,0,0.8f).setOnUpdate((float value) => {
            m_Icon.color = new Color(1, 1, 1, value);
            m_GlodTxt.color = new Color(1, 1, 1, value);
        });
        yield return new WaitForSeconds(0.9f);
        Destroy(gameObject);
    }

}
