/*
 * Shows one check-in day's number and gem reward, and marks the day as current, claimed or
 * upcoming from the shared check-in record.
 */
using UnityEngine;
using UnityEngine.UI;

// 任务条目
public class GameDialyView : MonoBehaviour
{

    private GameDialyData m_DialyData;

    [SerializeField]
    private Text m_DayTxt;
    [SerializeField]
    private Text m_GemTxt;

    [SerializeField]
    private GameObject m_CurDayObj;
    [SerializeField]
    private GameObject m_ReceivedObj;
    public void Init(GameDialyData data)
    {
        m_DialyData = data;
        
        m_DayTxt.text = string.Format("第 {0} 天", m_DialyData.Day);
        m_GemTxt.text = string.Format("x {0}", m_DialyData.Gem);

        UpdateStatus();
    }

    public void UpdateStatus()
    {
        // With CurDialyCount 3 and today unclaimed, day 3 is marked current and days 1–2 claimed.
        // Once claimed, days 1–3 are all marked claimed, and day 4 onward shows neither mark.
        if(GameTaskRecordData.Instantiate.CurDialyCount == m_DialyData.Day && GameTaskRecordData.Instantiate.CurDialyGot == 0)
        {
            m_CurDayObj.SetActive(true);
            m_ReceivedObj.SetActive(false);
        }
        else if(GameTaskRecordData.Instantiate.CurDialyCount >= m_DialyData.Day)
        {
            m_CurDayObj.SetActive(false);
            m_ReceivedObj.SetActive(true);
        }
        else
        {
            m_CurDayObj.SetActive(false);
            m_ReceivedObj.SetActive(false);
        }


    }
}
