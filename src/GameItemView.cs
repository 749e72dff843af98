/*
 * Holds the UI references for one item: icon, selection marker, progress text and progress fill
 * image.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameItemView : MonoBehaviour
{
    [SerializeField]
    private Image m_Icon;

    [SerializeField]
    private GameObject m_Select;

    [SerializeField]
    private Text m_ProgressTxt;
    [SerializeField]
    private Image m_ProgressAmount;
}
