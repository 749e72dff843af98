using UnityEngine;

/// <summary>
/// Prize board of the gift buttons: each opened gift spends one pick and pays its coins.
/// </summary>
public class GamePrizePopup : MonoBehaviour
{
    [SerializeField] private GameCoinControll m_CoinControll;

    public void ClickGiftBtn(Vector3 pos, int coinCount)
    {
        GameRecordData.Instantiate.CurGlodCount--;
        m_CoinControll.AddCoin(pos, coinCount);
    }
}
