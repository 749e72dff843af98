/*
 * Simple popup that binds its close button each time it is shown and hides itself on close.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameCollectionPopup : MonoBehaviour
{
    [SerializeField]
    private GameUINormalButton m_CloseBtn;

    public void ShowPopup()
    {
        Init();

        gameObject.SetActive(true);
    }

    private void Init()
    {
        m_CloseBtn.OnUINormalBtnClick = OnCloseBtnClick;
    }

    private void OnCloseBtnClick()
    {
        gameObject.SetActive(false);
    }
}
