/*
 * Loading screen that shows a splash for one second, then fills the bar to a random 76–89 percent
 * over 0.5 s and loads the Game scene one second after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameLoadingView : MonoBehaviour
{
    [SerializeField]
    private Image m_FillImg;

    [SerializeField]
    private GameObject m_SplashObj;

    void Start()
    {
        Init();
    }

    void Init()
    {
        m_FillImg.fillAmount = 0;
        gameObject.SetActive(true);

        StartCoroutine(ShowLoadingEffect());
    }

    IEnumerator ShowLoadingEffect()
    {
        yield return new WaitForSeconds(1);

        m_SplashObj.SetActive(false);
        // Integer Range excludes 90, and the fill is v/100, so the bar stops between 0.76 and
        // 0.89.
        var value = UnityEngine.Random.Range(76, 90);

        LeanTween.value(0, value, 0.5f).setOnUpdate((float v) => {
            m_FillImg.fillAmount = v / 100;
        });
        yield return new WaitForSeconds(1);

        SceneManager.LoadScene("Game");
    }
}
