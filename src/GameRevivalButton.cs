using UnityEngine;

/// <summary>
/// Revival button of the failure popup: shows the heart face or the video face.
/// </summary>
public class GameRevivalButton : GameUINormalButton
{
    [SerializeField] private GameObject m_HeartObj;
    [SerializeField] private GameObject m_RVObj;

    public void SetStatus(bool heart)
    {
        m_HeartObj.SetActive(heart);
        m_RVObj.SetActive(!heart);
    }
}
