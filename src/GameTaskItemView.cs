/*
 * Builds one daily task row with progress from today's per-type counter, a description, the
 * reward, and a Go, Receive or received state. Create instantiates the prefab and runs Init.
 * Claiming adds the gems, stores the Received status by task ID, refreshes the row and plays a gem
 * fly effect that refreshes it again when done. Unlike achievement rows, claiming resets no
 * counter and opens no follow-up task.
 */
using UnityEngine;
using UnityEngine.UI;

// 任务条目
public class GameTaskItemView : MonoBehaviour
{
    /// <summary>
    /// Task definition: its ID keys the stored status and its Type picks the daily counter.
    /// </summary>
    private GameTaskData m_TaskData;
    private GameTaskPopup m_TaskPopup;

    [SerializeField]
    private Text m_DescriptionTxt;
    [SerializeField]
    private Text m_ConditionTxt;
    [SerializeField]
    private Text m_GemTxt;
    [SerializeField]
    private Image m_ConditionProgressImg;
    [SerializeField]
    private GameUINormalButton m_GoBtn;
    [SerializeField]
    private GameUINormalButton m_ReceiveBtn;
    [SerializeField]
    private GameObject m_ReceivedObj;
    [SerializeField]
    private Transform m_GemIconTrans;

    public static GameTaskItemView Create(Transform parent, GameTaskData data, GameTaskPopup popup)
    {
        GameTaskItemView nView = GameLoadTool.Instantiate<GameTaskItemView>("Task/GameTaskItemView", parent);
        nView.Init(data, popup);
        return nView;
    }

    private void Init(GameTaskData data, GameTaskPopup popup)
    {
        m_TaskData = data;
        m_TaskPopup = popup;

        int curVal = 0;

        // Reads the daily counters, not the lifetime ones used by achievement rows; an unlisted
        // type leaves 0.
        switch (m_TaskData.Type)
        {
            case TaskCategoryType.Task_Level:
                curVal = GameTaskRecordData.Instantiate.DialyLevelCount;
                break;
            case TaskCategoryType.Task_Break:
                curVal = GameTaskRecordData.Instantiate.DialyBreakCount;
                break;
            case TaskCategoryType.Task_Gem:
                curVal = GameTaskRecordData.Instantiate.DialyGemCount;
                break;
            case TaskCategoryType.Task_Mix:
                curVal = GameTaskRecordData.Instantiate.DialyMixCount;
                break;
            case TaskCategoryType.Task_RV:
                curVal = GameTaskRecordData.Instantiate.DialyRVCount;
                break;
        }

        // Caps shown progress at the goal, so 7 against a Condition of 5 shows 5/5 with a full
        // bar.
        if (curVal > m_TaskData.Condition)
        {
            curVal = m_TaskData.Condition;
        }

        m_ConditionTxt.text = string.Format("{0}/{1}", curVal, m_TaskData.Condition);
        // Float division gives the fraction: 2 of 5 fills 0.4.
        m_ConditionProgressImg.fillAmount = (float)curVal / m_TaskData.Condition;

        m_DescriptionTxt.text = m_TaskData.Description;
        m_GemTxt.text = m_TaskData.Gem.ToString();

        m_GoBtn.OnUINormalBtnClick = OnGoBtnClick;
        m_ReceiveBtn.OnUINormalBtnClick = OnReceiveBtnClick;

        UpdateStatus();
    }

    private void OnGoBtnClick()
    {
        // Go hands the task type to the owning popup, which closes.
        m_TaskPopup.CloseTaskPopup(m_TaskData.Type);
    }

    private void OnReceiveBtnClick()
    {
        // Gems and status are stored before the effect starts; the effect's callback only
        // refreshes the view.
        GameGemRecordData.Instantiate.AddGem(m_TaskData.Gem);

        GameTaskRecordData.Instantiate.SetDialyTaskStatus(m_TaskData.ID, (int)DialyStatus.Received);
        // The Receive button hides at once, so a second tap during the gem effect pays nothing.
        UpdateStatus();

        GameGemMulitEffect nEffect = GameGemMulitEffect.Create(GamePopupParent.Instantiate.transform, m_GemIconTrans.position,
            GamePopupParent.Instantiate.GemView.IconPos, MoneyType.Gem, "");
        nEffect.OnMuiltEffectFinished = () =>
        {
            UpdateStatus();
        };
    }

    public void UpdateStatus()
    {
        // Reads the status by ID. A status outside NoTask, Tasking and Received, such as NoStart,
        // leaves the widgets unchanged.
        int status = GameTaskRecordData.Instantiate.GetDialyTaskStatus(m_TaskData.ID);

        switch ((DialyStatus)status)
        {
            case DialyStatus.NoTask:
                m_GoBtn.gameObject.SetActive(true);
                m_ReceiveBtn.gameObject.SetActive(false);
                m_ReceivedObj.SetActive(false);
                break;
            case DialyStatus.Tasking:
                m_GoBtn.gameObject.SetActive(false);
                m_ReceiveBtn.gameObject.SetActive(true);
                m_ReceivedObj.SetActive(false);
                break;
            case DialyStatus.Received:
                m_GoBtn.gameObject.SetActive(false);
                m_ReceiveBtn.gameObject.SetActive(false);
                m_ReceivedObj.SetActive(true);
                break;
        }
    }
}
