/*
 * Shows the saved coin total and animates coin gains. AddCoin stores the new total at once and
 * flies a coin object from a world position to this transform, refreshing the text only when the
 * coin lands. RecordCoin subtracts and refreshes immediately.
 */
using System.Collections;
using System.Collections.Generic;
using Zalvivia;
using UnityEngine;
using UnityEngine.UI;

public class GameCoinControll : MonoBehaviour
{
    [SerializeField]
    private Text m_CoinTxt;

    public System.Action OnCoinAddFinished;

    void Start()
    {
        UpdateCoinUI();
    }

    void OnEnable()
    {
        UpdateCoinUI();
    }

    private void UpdateCoinUI()
    {
        m_CoinTxt.text = GameRecordData.Instantiate.Coin.ToString();
    }

    public void AddCoin(Vector3 startPos, int coinCount)
    {
        GameRecordData.Instantiate.Coin += coinCount;
        StartCoroutine(ShowAddEffect(startPos));
    }

    public void RecordCoin(int coinCount)
    {
        GameRecordData.Instantiate.Coin -= coinCount;
        UpdateCoinUI();
    }

    /// <summary>
    /// The text updates after the 0.8 s flight, the coin is removed 0.2 s later, and then
    /// OnCoinAddFinished fires. Calls that overlap in time each run their own coin.
    /// </summary>
    IEnumerator ShowAddEffect(Vector3 startPos)
    {
        var coinEffect = GameLoadTool.Instantiate("Coin", transform
            , GameLoadTool.TransStayOption.Non);
        coinEffect.transform.position = startPos;

        LeanTween.moveLocal(coinEffect, Vector3.zero, 0.8f).setEase(LeanTweenType.easeInQuad);

        yield return new WaitForSeconds(0.8f);

        UpdateCoinUI();

        yield return new WaitForSeconds(0.2f);
        Destroy(coinEffect);

        if (OnCoinAddFinished != null)
        {
            OnCoinAddFinished();
        }
    }
}
