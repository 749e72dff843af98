/*
 * Spawns a reward effect in which icons spread out from the start point, then fly to an end
 * position while their particles play. Create loads the prefab and calls Init, which picks sprites
 * and shows the count text, then starts ShowEffect. ShowEffect blocks touch input for the whole
 * sequence, plays the reward sound, runs the two tween phases, raises OnMuiltEffectFinished and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class GameGemMulitEffect : MonoBehaviour {

    /// <summary>
    /// Spread offsets, matched to icons by index; ShowEffect also indexes m_Particle by icon, so
    /// both this array and m_Particle need at least as many entries as m_Icons.
    /// </summary>
    Vector3[] m_IconsPos = new Vector3[] {
    new  Vector3(0,64,0),
    new  Vector3(0,-64,0),
    new  Vector3(64,0,0),
    new  Vector3(-64,0,0),
    new  Vector3(-42,42,0),
    new  Vector3(-42,-42,0),
    new  Vector3(42,-42,0),
    new  Vector3(42,42,0),
    };


    public Action OnMuiltEffectFinished;

    [SerializeField]
    Image[] m_Icons;

    [SerializeField]
    ParticleSystem[] m_Particle;

    [SerializeField]
    Text m_CountTxt;

    public static GameGemMulitEffect Create(Transform parent, Vector3 start,  Vector3 end, MoneyType type, string count = "")
    {
        GameGemMulitEffect targetObj;
        targetObj = GameLoadTool.Instantiate<GameGemMulitEffect>("Effect/GameMulitEffect", parent);

        // A zero start keeps the prefab's own position, so the world origin itself cannot be
        // requested as a start point.
        if (start != Vector3.zero)
            targetObj.transform.position = start;
        targetObj.Init(end,type, count);
        return targetObj;
    }

    void Init(Vector3 end,MoneyType type,string count)
    {
        for (int i = 0; i < m_Icons.Length; i++)
        {

            // Only gold replaces the sprites; any other money type keeps the sprites set on the
            // prefab.
            if (type == MoneyType.Glod)
            {
                m_Icons[i].sprite = Resources.Load<Sprite>("Task/gold");

                m_Icons[i].SetNativeSize();
            }

        }

        // The count text starts at zero scale so that ShowEffect can grow it; with an empty count
        // its prefab state is left as it is, but ShowEffect still tweens it.
        if (count != "")
        {
            m_CountTxt.text = count;
            m_CountTxt.transform.localScale = Vector3.zero;
            m_CountTxt.gameObject.SetActive(true);
        }


        StartCoroutine(ShowEffect(end));
    }

    IEnumerator ShowEffect(Vector3 end)
    {
        // Touch stays blocked for the 0.3 plus 0.4 seconds of tweening and is re-enabled just
        // before the object is destroyed.
        GamePopupParent.Instantiate.OnToucheEnable = false;
        Zalvivia.GameAudioManager.Instantiate.PlaySfx(GameSoundData.Instantiate.Common_Reward);

        for (int i = 0; i < m_Icons.Length; i++)
        {
            LeanTween.moveLocal(m_Icons[i].gameObject,m_IconsPos[i],0.15f);
        }
        LeanTween.scale(m_CountTxt.gameObject, Vector3.one, 0.15f);
        yield return new WaitForSeconds(0.3f);


        for (int i = 0; i < m_Icons.Length; i++)
        {
            m_Particle[i].Play();
            LeanTween.move(m_Icons[i].gameObject, end, 0.3f).setEase(LeanTweenType.easeInQuad);
        }
        LeanTween.move(m_CountTxt.gameObject, end, 0.3f).setEase(LeanTweenType.easeInQuad);

        // This wait covers the 0.3-second flight, so the finished callback fires after the icons
        // arrive.
        yield return new WaitForSeconds(0.4f);

        if (OnMuiltEffectFinished != null)
            OnMuiltEffectFinished();


        GamePopupParent.Instantiate.OnToucheEnable = true;
        Destroy(this.gameObject);
    }
}
