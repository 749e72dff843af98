/*
 * Base popup class. Init wires the optional close button to OnCloseButtonClick, which by default
 * destroys the whole popup object. Subclasses override Init and must call base.Init to keep this
 * wiring.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 窗口基类
/// </summary>
public class GamePopupBase : MonoBehaviour 
{
    [SerializeField] private GameUINormalButton m_CloseBtnClick;

    protected virtual void Init()
    {
        // The close button is optional. Without one, nothing here closes the popup.
        if (m_CloseBtnClick != null)
        {
            m_CloseBtnClick.OnUINormalBtnClick = OnCloseButtonClick;
        }
    }

    protected virtual void OnCloseButtonClick()
    {
        Destroy(gameObject);
    }

}
