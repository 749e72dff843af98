using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows gold per second, with the speed percentage applied.
/// </summary>
public class GameGlodMinSpeedView : MonoBehaviour
{
    [SerializeField] Text m_MinSpeedTxt;
    void Start()
    {
        // Plain assignment, so the last view to start replaces any handler set earlier.
        GameActionLibrary.OnChangeMinSpeedGlod = UpdateUI;
        UpdateUI();
    }
    private void OnEnable()
    {
        UpdateUI();
    }
    void UpdateUI()
    {
        // GlodSpeed/100 is evaluated before the BigInteger cast. If GlodSpeed is an integer, a
        // value like 150 becomes 1.
        m_MinSpeedTxt.text = string.Format("{0}/秒", GameData.Instantiate.GetNumStr(GameGlodRecordData.Instantiate.MinSpeedGlod * (System.Numerics.BigInteger)(GameRecordData.Instantiate.GlodSpeed/100)));
    }
}
