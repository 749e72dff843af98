/*
 * Gives a UI element press feedback and a click callback. Pointer down grows it to 1.1 times its
 * starting scale over 0.1 seconds, pointer up tweens it back, and a click plays the button sound
 * and then invokes OnUINormalBtnClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class GameUINormalButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    Vector3 m_NormalScale;
    public Action OnUINormalBtnClick;
    protected virtual void Start()
    {
        Init();
    }

    protected virtual void Init()
    {
        // Captured once at Start, so every release tweens back to the scale the object had at that
        // moment.
        m_NormalScale = transform.localScale;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnPress(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        OnPress(false);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Zalvivia.GameAudioManager.Instantiate.PlaySfx(GameSoundData.Instantiate.Button_Click, false, true);

        OnClick();
    }

    protected virtual void OnPress(bool down)
    {
        if (down)
        {
            // Cancelling first stops an unfinished grow or shrink tween from competing with the
            // new one.
            LeanTween.cancel(gameObject);
            LeanTween.scale(gameObject, m_NormalScale * 1.1f, 0.1f);
        }
        else
        {
            LeanTween.cancel(gameObject);
            LeanTween.scale(gameObject, m_NormalScale, 0.1f);
        }
    }

    protected virtual void OnClick()
    {
        OnUINormalBtnClick?.Invoke();
    }
}
