/*
 * Lazily created singleton that keeps at most one tip popup on screen. The first access builds a
 * GameObject to host it, creating a tip destroys the one currently shown, and ShowTipFinished
 * clears the reference when a tip ends.
 */
using UnityEngine;

public class GameTipManage : MonoBehaviour
{
    private static GameTipManage _tipManager;

    //当前正在显示的tip
    private GameTipPopup m_CurTipPopup;

    public static GameTipManage Instantiate
    {
        get
        {
            if (_tipManager == null)
            {
                var obj = new GameObject();
                obj.name = "TipManage";
                _tipManager = obj.AddComponent<GameTipManage>();
            }
            return _tipManager;
        }
    }

    public void CreateTipPopup(string txt)
    {
        if (m_CurTipPopup != null)
        {
            Destroy(m_CurTipPopup.gameObject);
            m_CurTipPopup = null;
        }
        m_CurTipPopup = GameTipPopup.Create(txt);
    }

    public void ShowTipFinished(GameTipPopup popup)
    {
        // Comparing against the current tip means a replaced tip that finishes late does not clear
        // the reference to its newer successor.
        if (popup==m_CurTipPopup)
        {
            m_CurTipPopup = null;
        }
    }
}
