/*
 * Lazily loaded singleton for the popup root. On first access it is instantiated under the object
 * tagged PopupParent. It exposes a touch-blocking mask, the top HUD toggle and the gold and gem
 * views set in the inspector.
 */
using UnityEngine;

public class GamePopupParent : MonoBehaviour
{

    static GamePopupParent _gamePopupParent;



    public static GamePopupParent Instantiate
    {
        get
        {
            // A destroyed Unity object compares equal to null, so the parent is loaded again after
            // its object is gone, for example after a scene change.
            if (_gamePopupParent == null)
            {
                // An object tagged PopupParent must exist when this is first accessed.
                _gamePopupParent = GameLoadTool.Instantiate<GamePopupParent>("GamePopupParent", GameObject.FindWithTag("PopupParent").transform,GameLoadTool.TransStayOption.Local);
            }

            return _gamePopupParent;
        }
    }
    /// <summary>
    /// 外部不可调用
    /// </summary>
    public void Init()
    {
        
    }


    [SerializeField]
    GameObject m_Mask;


    /// <summary>
    /// Inverted: true means the blocking mask is hidden, and the getter reads it back the same way.
    /// </summary>
    public bool OnToucheEnable
    {
        get
        {
            return !m_Mask.activeSelf;
        }
        set
        {
            m_Mask.SetActive(!value);
        }
    }

    [SerializeField]
    GameObject m_TopHUDObj;

    public bool TopHud
    {
        get
        {
            return m_TopHUDObj.activeSelf;
        }
        set
        {
            m_TopHUDObj.SetActive(value);
        }
    }


    [SerializeField]
    GameGlodView m_GlodView;

    public GameGlodView GlodView
    {
        get
        {
            return m_GlodView;
        }
    }


    [SerializeField]
    GameGemView m_GemView;

    public GameGemView GemView
    {
        get
        {
            return m_GemView;
        }
    }

}
