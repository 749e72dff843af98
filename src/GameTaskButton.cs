/*
 * Task entry button that shows a red point when anything in the task popup can be claimed. The
 * point is recomputed on each of the three label events and whenever the button is enabled.
 */
using UnityEngine;

// 任务入口按钮
public class GameTaskButton : GameUINormalButton
{
    [SerializeField]
    private GameObject m_RedPointObj;

    protected override void Init()
    {
        base.Init();

        GameActionLibrary.OnChangeCheckInLabelRedPoint += UpdateRedPointStatus;
        GameActionLibrary.OnChangeDailyLabelRedPoint += UpdateRedPointStatus;
        GameActionLibrary.OnChangeAchievementLabelRedPoint += UpdateRedPointStatus;

        UpdateRedPointStatus();
    }

    private void OnDestroy()
    {
        GameActionLibrary.OnChangeCheckInLabelRedPoint -= UpdateRedPointStatus;
        GameActionLibrary.OnChangeDailyLabelRedPoint -= UpdateRedPointStatus;
        GameActionLibrary.OnChangeAchievementLabelRedPoint -= UpdateRedPointStatus;
    }

    private void OnEnable()
    {
        UpdateRedPointStatus();
    }
    private void UpdateRedPointStatus()
    {
        // Skips work while hidden; OnEnable recomputes when the button shows again, so no change
        // is missed.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // Any one of these lights the point: an unclaimed check-in, a claimable daily task or a
        // claimable achievement.
        if(GameTaskRecordData.Instantiate.CurDialyGot == 0 || 
            GameGLDData.Instantiate.TaskDatas.HaveDialyTaskReceive ||
            GameGLDData.Instantiate.AchievementDatas.HaveAchievementReceive)
        {
            m_RedPointObj.SetActive(true);
        }
        else
        {
            m_RedPointObj.SetActive(false);
        }
    }
}
