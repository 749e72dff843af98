/*
 * Popup with three labels (check-in, daily tasks and achievements) that rebuilds its content
 * whenever the selected label changes. Init wires every label button, rolls the check-in day
 * forward if a new day has begun, caches the content's layout components and opens the first
 * label. Daily and achievement rows go into a grid under m_ContentTrans and are tracked in
 * m_TaskViews. Check-in uses a single GameDialyTaskView under its own parent. Each switch destroys
 * both kinds of content before building. Closing invokes OnTaskPopupClose before the base close.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameTaskPopup : GamePopupBase
{
    [SerializeField]
    private Transform m_ContentTrans;
    [SerializeField]
    private List<GameLabelButton> m_LabelBtns;

    private RectTransform m_ContentRectTrans;
    private GridLayoutGroup m_ContentLayoutGroup;
    /// <summary>
    /// Rows currently built in the grid. They are destroyed and the list cleared before every
    /// rebuild, and the count sizes the content.
    /// </summary>
    private List<GameObject> m_TaskViews = new List<GameObject>();

    /// <summary>
    /// The label currently shown; clicking it again is ignored.
    /// </summary>
    private LabelType m_CurLabelType;

    public System.Action OnTaskPopupClose;

    [SerializeField]
    private Transform m_CheckInParent;

    private GameDialyTaskView m_DialyTaskView;

    [SerializeField]
    private ScrollRect m_ScrollRect;


    public static GameTaskPopup Create(Transform parent)
    {
        GameTaskPopup nView = GameLoadTool.Instantiate<GameTaskPopup>("Task/GameTaskPopup", parent);
        nView.Init();
        return nView;
    }

    protected override void Init()
    {
        base.Init();

        foreach (GameLabelButton nBtn in m_LabelBtns)
        {
            nBtn.OnLabelBtnClick = OnLabelBtnClick;
        }

        // Runs before any view is built, so the check-in cells read the updated day.
        CheckTaskStatus();

        // Cached before the first label opens, because SwitchDaily and SwitchAchievement size the
        // content with them.
        m_ContentRectTrans = m_ContentTrans.GetComponent<RectTransform>();
        m_ContentLayoutGroup = m_ContentTrans.GetComponent<GridLayoutGroup>();

        // Opens the first configured label, so m_LabelBtns must hold at least one button.
        OnLabelBtnClick(m_LabelBtns[0].LabelType);
    }

    private void CheckTaskStatus()
    {
        // Day rollover: if the stored day is before today, the check-in day advances only when the
        // last one was claimed, so a missed day repeats. If day 2 was claimed and the popup opens
        // the next morning, the day becomes 3; if unclaimed, it stays 2. The date is updated
        // either way.
        if(GameTaskRecordData.Instantiate.CurDialyTime < System.DateTime.Today)
        {
            if(GameTaskRecordData.Instantiate.CurDialyGot == 1)
            {
                GameTaskRecordData.Instantiate.CurDialyCount++;
            }

            GameTaskRecordData.Instantiate.CurDialyTime = System.DateTime.Today;
        }
    }

    private void OnLabelBtnClick(LabelType type)
    {
        // Reselecting the current label rebuilds nothing.
        if(m_CurLabelType == type)
        {
            return;
        }

        m_CurLabelType = type;
        foreach (GameLabelButton nBtn in m_LabelBtns)
        {
            // Highlights only the button whose label matches.
            nBtn.ChangeStatus(nBtn.LabelType == m_CurLabelType);
        }

        switch (m_CurLabelType)
        {
            case LabelType.Task_CheckIn:
                SwitchCheckIn();
                break;
            case LabelType.Task_Daily:
                SwitchDaily();
                break;
            case LabelType.Task_Achievement:
                SwitchAchievement();
                break;
        }
    }

    private void SwitchCheckIn()
    {
        DestroyDialyTaskObj();
        DestroyTaskObj();

        // Check-in builds under its own parent, outside the scrolling grid.
        m_DialyTaskView = GameDialyTaskView.Create(m_CheckInParent, GameGLDData.Instantiate.DialyDatas);
    }

    private void DestroyDialyTaskObj()
    {
        if(m_DialyTaskView != null)
        {
            Destroy(m_DialyTaskView.gameObject);
            m_DialyTaskView = null;
        }
    }

    private void DestroyTaskObj()
    {
        // Destroy takes effect at the end of the frame; clearing the list now makes the next
        // height count only new rows.
        if (m_TaskViews.Count > 0)
        {
            foreach (GameObject nTask in m_TaskViews)
            {
                Destroy(nTask);
            }

            m_TaskViews.Clear();
        }
    }

    private void SwitchDaily()
    {
        DestroyDialyTaskObj();
        // Scrolling stays off while rows are rebuilt and the content is resized and moved, then is
        // turned back on.
        m_ScrollRect.enabled = false;

        DestroyTaskObj();

        foreach (GameTaskData nTask in GameGLDData.Instantiate.TaskDatas.m_TaskDatas)
        {
            GameTaskItemView nTaskView = GameTaskItemView.Create(m_ContentTrans, nTask, this);
            m_TaskViews.Add(nTaskView.gameObject);
        }

        // Height is n cells plus n−1 gaps: 4 rows of 150 with 10 spacing gives 4·150 + 3·10 = 630.
        m_ContentRectTrans.sizeDelta = new Vector2(m_ContentRectTrans.sizeDelta.x,
            m_ContentLayoutGroup.cellSize.y * m_TaskViews.Count + m_ContentLayoutGroup.spacing.y * (m_TaskViews.Count - 1));
        // Moves the content back to y 0 for the new list.
        m_ContentTrans.localPosition = new Vector3(m_ContentTrans.localPosition.x, 0, m_ContentTrans.localPosition.z);
        m_ScrollRect.enabled = true;
    }

    private void SwitchAchievement()
    {
        DestroyDialyTaskObj();
        m_ScrollRect.enabled = false;

        DestroyTaskObj();

        // Three passes over the same list set the row order: NoTask or Tasking first, then
        // NoStart, then Received. Within each group the data order holds.
        List<GameAchievementData> nAchievements = GameGLDData.Instantiate.AchievementDatas.m_AchievementDatas;

        foreach (GameAchievementData nTask in nAchievements)
        {
            int status = GameTaskRecordData.Instantiate.GetAchievementStatus(nTask.ID);

            if(status == (int)DialyStatus.NoTask || status == (int)DialyStatus.Tasking)
            {
                GameAchievenmentItemView nTaskView = GameAchievenmentItemView.Create(m_ContentTrans, nTask, this);
                m_TaskViews.Add(nTaskView.gameObject);
            }
        }

        foreach (GameAchievementData nTask in nAchievements)
        {
            int status = GameTaskRecordData.Instantiate.GetAchievementStatus(nTask.ID);

            if (status == (int)DialyStatus.NoStart)
            {
                GameAchievenmentItemView nTaskView = GameAchievenmentItemView.Create(m_ContentTrans, nTask, this);
                m_TaskViews.Add(nTaskView.gameObject);
            }
        }

        foreach (GameAchievementData nTask in nAchievements)
        {
            int status = GameTaskRecordData.Instantiate.GetAchievementStatus(nTask.ID);

            if (status == (int)DialyStatus.Received)
            {
                GameAchievenmentItemView nTaskView = GameAchievenmentItemView.Create(m_ContentTrans, nTask, this);
                m_TaskViews.Add(nTaskView.gameObject);
            }
        }

        m_ContentRectTrans.sizeDelta = new Vector2(m_ContentRectTrans.sizeDelta.x,
            m_ContentLayoutGroup.cellSize.y * m_TaskViews.Count + m_ContentLayoutGroup.spacing.y * (m_TaskViews.Count - 1));
        m_ContentTrans.localPosition = new Vector3(m_ContentTrans.localPosition.x, 0, m_ContentTrans.localPosition.z);
        m_ScrollRect.enabled = true;
    }

    /// <summary>
    /// Go buttons from the rows land here; the type argument is not read.
    /// </summary>
    public void CloseTaskPopup(TaskCategoryType type)
    {
        OnCloseButtonClick();
    }

    protected override void OnCloseButtonClick()
    {
        // Listeners run before the base close.
        OnTaskPopupClose?.Invoke();

        base.OnCloseButtonClick();
    }

}
