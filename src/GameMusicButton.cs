/*
 * Toggle button for music. Each change updates the saved MusicOn flag, GameAudioManager's
 * MusicIsOn and the icon together.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalvivia;

public class GameMusicButton : GameUINormalButton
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

        // Applies the saved setting to the audio manager when the button initializes.
        ChangeStatus(GameRecordData.Instantiate.MusicOn);
    }

    private void ChangeStatus(bool on)
    {
        m_IsOn = on;

        GameRecordData.Instantiate.MusicOn = m_IsOn;

        GameAudioManager.Instantiate.MusicIsOn = m_IsOn;

        _IconImg.sprite = m_IsOn ? _OnSpr : _OffSpr;
    }

    protected override void OnClick()
    {
        base.OnClick();

        ChangeStatus(!m_IsOn);
    }
}
