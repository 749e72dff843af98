/*
 * Builds one achievement row in the task popup and lets the player claim its gem reward. Create
 * instantiates the prefab and calls Init. Init reads the achievement's stored status and its
 * type's lifetime counter from GameTaskRecordData, picks the sprites, and fills the progress text
 * and bar. UpdateStatus maps the stored status to one visible widget and runs after Init, at claim
 * time and again when the gem fly effect ends. Claiming writes to the GameTaskRecordData and
 * GameGemRecordData singletons, which other rows and buttons also read.
 */
using UnityEngine;
using UnityEngine.UI;

// 任务条目
public class GameAchievenmentItemView : MonoBehaviour
{
    /// <summary>
    /// Achievement definition for this row: its ID keys the stored status, and its Type picks the
    /// counter, the icon sprites and the counter that is reset on claim.
    /// </summary>
    private GameAchievementData m_AchievementData;
    /// <summary>
    /// Owning popup, which the Go button asks to close.
    /// </summary>
    private GameTaskPopup m_TaskPopup;

    [SerializeField]
    private Image m_IconImg;
    [SerializeField]
    private Image m_FillBGImg;
    [SerializeField]
    private Image m_GemBGImg;
    [SerializeField]
    private Image m_GemImg;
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
    private GameObject m_NoStartObj;

    /// <summary>
    /// Init is private, so this is the only path that gives a row its data and button handlers.
    /// </summary>
    public static GameAchievenmentItemView Create(Transform parent, GameAchievementData data, GameTaskPopup popup)
    {
        GameAchievenmentItemView nView = GameLoadTool.Instantiate<GameAchievenmentItemView>("Task/GameAchievenmentItemView", parent);
        nView.Init(data, popup);
        return nView;
    }

    private void Init(GameAchievementData data, GameTaskPopup popup)
    {
        m_AchievementData = data;
        m_TaskPopup = popup;

        int curVal = 0;

        // Status is read once here for the sprite and progress choices; later changes show up only
        // through UpdateStatus, which reads it again.
        int status = GameTaskRecordData.Instantiate.GetAchievementStatus(m_AchievementData.ID);

        // NoStart uses one sprite set for the fill background, the gem background and the gem;
        // every other status uses the other set.
        if (status == (int)DialyStatus.NoStart)
        {
            m_FillBGImg.sprite = Resources.Load<Sprite>("Task/task_gem_03");
            m_GemBGImg.sprite = Resources.Load<Sprite>("Task/task_gem_01");
            m_GemImg.sprite = Resources.Load<Sprite>("Task/diamond_01");
        }
        else
        {
            m_FillBGImg.sprite = Resources.Load<Sprite>("Task/task_gem_003");
            m_GemBGImg.sprite = Resources.Load<Sprite>("Task/task_gem_001");
            m_GemImg.sprite = Resources.Load<Sprite>("Task/diamond");
        }

        // Picks the lifetime counter for this type and, except for Task_Level, the icon sprite.
        // Task_Level keeps whatever sprite the prefab holds, and an unlisted type leaves curVal at
        // 0.
        switch (m_AchievementData.Type)
        {
            case TaskCategoryType.Task_Level:
                curVal = GameTaskRecordData.Instantiate.GameLevelCount;
                break;
            case TaskCategoryType.Task_Break:
                if (status == (int)DialyStatus.NoStart)
                {
                    m_IconImg.sprite = Resources.Load<Sprite>("Task/achievement_03");
                }
                else
                {
                    m_IconImg.sprite = Resources.Load<Sprite>("Task/achievement_003");
                }

                curVal = GameTaskRecordData.Instantiate.GameBreakCount;
                break;
            case TaskCategoryType.Task_Gem:
                if (status == (int)DialyStatus.NoStart)
                {
                    m_IconImg.sprite = Resources.Load<Sprite>("Task/diamond_01");
                }
                else
                {
                    m_IconImg.sprite = Resources.Load<Sprite>("Task/diamond");
                }
                curVal = GameTaskRecordData.Instantiate.GameGemCount;
                break;
            case TaskCategoryType.Task_Mix:
                if (status == (int)DialyStatus.NoStart)
                {
                    m_IconImg.sprite = Resources.Load<Sprite>("Task/achievement_01");
                }
                else
                {
                    m_IconImg.sprite = Resources.Load<Sprite>("Task/achievement_001");
                }
                curVal = GameTaskRecordData.Instantiate.GameMixCount;
                break;
            case TaskCategoryType.Task_RV:
                if (status == (int)DialyStatus.NoStart)
                {
                    m_IconImg.sprite = Resources.Load<Sprite>("Task/achievement_02");
                }
                else
                {
                    m_IconImg.sprite = Resources.Load<Sprite>("Task/achievement_002");
                }
                curVal = GameTaskRecordData.Instantiate.GameRVCount;

                break;
        }

        // Resizes the icon to its sprite's pixel size, so each type's sprite shows at its own
        // size.
        m_IconImg.SetNativeSize();

        // Caps progress at the goal: a counter of 12 against a Condition of 10 shows 10/10 and a
        // full bar.
        if (curVal > m_AchievementData.Condition)
        {
            curVal = m_AchievementData.Condition;
        }

        // Status overrides the counter. A not-started stage shows 0, and a claimed stage shows the
        // full goal whatever the counter holds, because claiming resets that counter.
        if (status == (int)DialyStatus.NoStart)
        {
            curVal = 0;
        }
        else if (status == (int)DialyStatus.Received)
        {
            curVal = m_AchievementData.Condition;
        }

        m_ConditionTxt.text = string.Format("{0}/{1}", curVal, m_AchievementData.Condition);
        // The cast to float makes this a fraction: 3 of 10 gives 0.3 rather than the integer
        // result 0.
        m_ConditionProgressImg.fillAmount = (float)curVal / m_AchievementData.Condition;

        m_DescriptionTxt.text = m_AchievementData.Description;
        m_GemTxt.text = m_AchievementData.Gem.ToString();

        // Assignment replaces any earlier handler on each button rather than adding another.
        m_GoBtn.OnUINormalBtnClick = OnGoBtnClick;
        m_ReceiveBtn.OnUINormalBtnClick = OnReceiveBtnClick;

        UpdateStatus();
    }

    private void OnGoBtnClick()
    {
        // Passes the row's type on to the owning popup.
        m_TaskPopup.CloseTaskPopup(m_AchievementData.Type);
    }

    /// <summary>
    /// Order of steps: pay the reward, mark this stage claimed, move the next stage of the same
    /// type to NoTask, then zero this type's lifetime counter so that stage counts from zero.
    /// </summary>
    private void OnReceiveBtnClick()
    {
        // Gems are credited before the effect plays, so the balance already holds them when the
        // animation starts.
        GameGemRecordData.Instantiate.AddGem(m_AchievementData.Gem);

        GameTaskRecordData.Instantiate.SetAchievementStatus(m_AchievementData.ID, (int)DialyStatus.Received);

        // The last stage of a type has no not-started stage after it.
        GameAchievementData nAchievement = GameGLDData.Instantiate.AchievementDatas.GetNoStartAchievement(m_AchievementData.Type);
        if (nAchievement != null)
            GameTaskRecordData.Instantiate.SetAchievementStatus(nAchievement.ID, (int)DialyStatus.NoTask);

        // Resets only the lifetime counter for this achievement's type; the daily counters read by
        // task rows are separate fields.
        switch (m_AchievementData.Type)
        {
            case TaskCategoryType.Task_Level:
                GameTaskRecordData.Instantiate.GameLevelCount = 0;
                break;
            case TaskCategoryType.Task_Break:
                GameTaskRecordData.Instantiate.GameBreakCount = 0;
                break;
            case TaskCategoryType.Task_Gem:
                GameTaskRecordData.Instantiate.GameGemCount = 0;
                break;
            case TaskCategoryType.Task_Mix:
                GameTaskRecordData.Instantiate.GameMixCount = 0;
                break;
            case TaskCategoryType.Task_RV:
                GameTaskRecordData.Instantiate.GameRVCount = 0;
                break;
        }

        // The Receive button hides at once, so a second tap during the gem fly effect pays nothing.
        UpdateStatus();
        // Flies gems from this row's gem image to the gem counter icon under the popup parent.
        GameGemMulitEffect nEffect = GameGemMulitEffect.Create(GamePopupParent.Instantiate.transform, m_GemImg.transform.position,
            GamePopupParent.Instantiate.GemView.IconPos, MoneyType.Gem, "");
        // The row refreshes once more when the effect finishes.
        nEffect.OnMuiltEffectFinished = () =>
        {
            UpdateStatus();
        };
    }

    /// <summary>
    /// Reads the stored status again and shows exactly one of Go, Receive, the received mark or the
    /// not-started mark. Any other status leaves the widgets as they were.
    /// </summary>
    public void UpdateStatus()
    {
        int status = GameTaskRecordData.Instantiate.GetAchievementStatus(m_AchievementData.ID);

        switch ((DialyStatus)status)
        {
            case DialyStatus.NoTask:
                m_GoBtn.gameObject.SetActive(true);
                m_ReceiveBtn.gameObject.SetActive(false);
                m_ReceivedObj.SetActive(false);
                m_NoStartObj.SetActive(false);
                break;
            case DialyStatus.Tasking:
                m_GoBtn.gameObject.SetActive(false);
                m_ReceiveBtn.gameObject.SetActive(true);
                m_ReceivedObj.SetActive(false);
                m_NoStartObj.SetActive(false);
                break;
            case DialyStatus.Received:
                m_GoBtn.gameObject.SetActive(false);
                m_ReceiveBtn.gameObject.SetActive(false);
                m_ReceivedObj.SetActive(true);
                m_NoStartObj.SetActive(false);
                break;
            case DialyStatus.NoStart:
                m_GoBtn.gameObject.SetActive(false);
                m_ReceiveBtn.gameObject.SetActive(false);
                m_ReceivedObj.SetActive(false);
                m_NoStartObj.SetActive(true);
                break;
        }
    }
}
