/*
 * Toggle button for vibration. The icon follows m_IsOn, and every change is written to
 * GameRecordData.HapticOn.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvivia;

public class GameHapticButton : GameUINormalButton
{
    private bool m_IsOn = true;

    [SerializeField]
    private Image _IconImg;
    [SerializeField]
    private Sprite _OnSpr;
    [SerializeField]
    private Sprite _OffSpr;

    protected override void Init()
    {
        base.Init();

        // Starts from the saved setting, which ChangeStatus writes back unchanged.
        ChangeStatus(GameRecordData.Instantiate.HapticOn);
    }

    private void ChangeStatus(bool on)
    {
        m_IsOn = on;

        GameRecordData.Instantiate.HapticOn = m_IsOn;

        _IconImg.sprite = m_IsOn ? _OnSpr : _OffSpr;
    }

    protected override void OnClick()
    {
        base.OnClick();

        ChangeStatus(!m_IsOn);
    }
}
