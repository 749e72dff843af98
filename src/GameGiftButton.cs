/*
 * Gift button that hides a gift icon and reveals a random coin amount, then hands the amount and
 * the button's position to the prize popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvivia;

public class GameGiftButton : GameUINormalButton
{
    [SerializeField]
    private Text m_CoinTxt;

    [SerializeField]
    private GameObject m_CoinObj;

    [SerializeField]
    private GameObject m_GiftObj;

    [SerializeField]
    private GamePrizePopup m_PrizePopup;

    private int m_CoinCount;


    protected override void Init()
    {
        base.Init();

        // Integer Range excludes the maximum, so the amount is 5 to 29.
        m_CoinCount = UnityEngine.Random.Range(5, 30);

        m_CoinTxt.text = m_CoinCount.ToString();

        m_GiftObj.transform.localScale = Vector3.one;
    }

    public void Reset()
    {
        m_GiftObj.SetActive(true);
        m_CoinObj.SetActive(false);
        Init();
    }

    protected override void OnClick()
    {
        // Clicks do nothing while CurGlodCount is zero or less.
        if (GameRecordData.Instantiate.CurGlodCount <= 0) return;

        base.OnClick();

        // The gift squashes horizontally over 0.5 s; the coins appear and the prize popup is
        // notified only when that finishes.
        LeanTween.scaleX(m_GiftObj, 0, 0.5f).setOnComplete(() => {
            m_CoinObj.SetActive(true);

            m_PrizePopup.ClickGiftBtn(transform.position,m_CoinCount);
        });
    }
}
