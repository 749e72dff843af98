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
        // The percentage is applied after the multiplication, so 150 gives one and a half times.
        m_MinSpeedTxt.text = string.Format("{0}/秒", GameData.Instantiate.GetNumStr(GameGlodRecordData.Instantiate.MinSpeedGlod * GameRecordData.Instantiate.GlodSpeed / 100));
    }
}
