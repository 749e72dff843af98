/*
 * Base tab button. It remembers its LabelType and swaps its icon between the normal and selected
 * sprites. It gives subclasses a red-dot toggle, and on click it reports its LabelType through
 * OnLabelBtnClick so the owning popup can switch pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLabelButton : GameUINormalButton
{
    /// <summary>
    /// Set by the owning popup and invoked with m_LabelType on click. While it is null, a click
    /// does nothing.
    /// </summary>
    public System.Action<LabelType> OnLabelBtnClick;
    [SerializeField] private LabelType m_LabelType;
    private bool m_IsSelect = false;

    [SerializeField] private Image m_ImageIcon;
    [SerializeField] private Sprite m_NormalSpr;
    [SerializeField] private Sprite m_SelectSpr;
    [SerializeField] private GameObject m_RedPointObj;

    //改变状态
    public void ChangeStatus(bool select)
    {
        m_IsSelect = select;
        UpdateUI();
    }

    public LabelType LabelType
    {
        get
        {
            return m_LabelType;
        }
    }

    private void UpdateUI()
    {
        // Only the sprite changes; the red dot and the click handling are unaffected by selection.
        if (m_IsSelect)
        {
            m_ImageIcon.sprite = m_SelectSpr;
        }
        else
        {
            m_ImageIcon.sprite = m_NormalSpr;
        }
    }

    //设置红点是否显示
    protected void SetRedPoint(bool status)
    {
        m_RedPointObj.SetActive(status);
    }

    protected override void OnClick()
    {
        if (OnLabelBtnClick != null)
        {
            OnLabelBtnClick(m_LabelType);
        }
    }
}
