/*
 * Shows the gold income percentage from GameRecordData in a text label, refreshed on Start and
 * each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameGlodIncomeView : MonoBehaviour
{
    [SerializeField] Text m_Income;
    private void Start()
    {
        UpdateIncome();
    }
    private void OnEnable()
    {
        UpdateIncome();
    }
    public void UpdateIncome()
    {
        m_Income.text = string.Format("收益x{0}%", GameRecordData.Instantiate.GlodIncome);

    }

}
