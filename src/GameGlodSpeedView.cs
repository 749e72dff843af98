/*
 * Shows the gold speed percentage from GameRecordData in a text label, refreshed on Start and
 * every time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameGlodSpeedView : MonoBehaviour
{
    [SerializeField] Text m_Speed;
    private void Start()
    {
        UpdateSpeed();
    }
    private void OnEnable()
    {
        UpdateSpeed();
    }
    public void UpdateSpeed()
    {
        m_Speed.text= string.Format("速度x{0}%", GameRecordData.Instantiate.GlodSpeed);
    }
}
