/*
 * Displays a preview of the selected tool. On enable, and on every OnSelectToolChange event, it
 * destroys the current instance and spawns the prefab for CurSelectToolLevel. The new instance is
 * made kinematic, centered, and rotated 45 degrees around z.
 */
using UnityEngine;

public class GameToolShowView : MonoBehaviour
{

    private GameToolItemBase m_CurToolItem;

    // Use this for initialization
    void Start()
    {
        GameActionLibrary.OnSelectToolChange += SelectLevelChange;
    }

    private void OnEnable()
    {
        UpdateUI();
    }

    private void SelectLevelChange()
    {
        UpdateUI();
    }

    void UpdateUI()
    {
        var gameBaseData = GameGLDData.Instantiate.ToolItemDatas.GetToolBaseData(GameToolRecordData.Instantiate.CurSelectToolLevel);
        if (m_CurToolItem != null)
        {
            // The previous preview is destroyed first, so only one tool instance sits under this
            // transform.
            Destroy(m_CurToolItem.gameObject);
            m_CurToolItem = null;
        }
        m_CurToolItem = GameLoadTool.Instantiate<GameToolItemBase>(gameBaseData.ItemPath, transform, GameLoadTool.TransStayOption.Non);
        // Set to kinematic so physics does not pull the preview out of its fixed pose.
        m_CurToolItem.GetComponent<Rigidbody>().isKinematic = true;
        m_CurToolItem.transform.localPosition = Vector3.zero;
        m_CurToolItem.transform.localEulerAngles = new Vector3(0, 0, 45f);
    }
}
