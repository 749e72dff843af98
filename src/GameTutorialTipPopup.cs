/*
 * Tutorial overlay. Create activates the child tip whose index matches the TutorialTipType.
 * Callers then use ShowTip to place the highlight and optional mask, and ShowHand to loop a hand
 * gesture from a start point to an end point. The skip button moves the tutorial from step 2 to
 * step 3 and asks MixtureGameControl to show the next tutorial. CloseTutorialTipPopup stops the
 * hand loop and destroys the overlay.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameTutorialTipPopup : MonoBehaviour
{
    [SerializeField] private GameObject[] m_Tips;

    private Coroutine showCoroutine;
    [SerializeField] private GameUINormalButton m_SkipTip3Btn;

    [SerializeField] private GameObject m_TipObj; //提示

    [SerializeField] private GameObject m_TipMask; //遮罩

    [SerializeField] private GameObject m_HandObj; //手势指导
    private Coroutine m_HandCorotine;

    public static GameTutorialTipPopup Create(TutorialTipType type, Transform transform)
    {
        var gameTutorialTipPopup = GameLoadTool.Instantiate<GameTutorialTipPopup>("Tip/GameTutorialTipPopup", transform, GameLoadTool.TransStayOption.Non);
        gameTutorialTipPopup.Init(type);
        return gameTutorialTipPopup;
    }

    private void Init(TutorialTipType type)
    {
        // The enum value is used as an array index, so m_Tips needs an entry at each
        // TutorialTipType value, in order.
        m_Tips[(int) type].SetActive(true);
        m_SkipTip3Btn.OnUINormalBtnClick = OnSkipTip3BtnClick;
    }

    private void OnSkipTip3BtnClick()
    {
        Debug.LogError("Skip Tutorial 3 Step!");
        // Only step 2 reacts. At any other step the click just writes the log line.
        if (GameRecordData.Instantiate.CurTutorialStep == 2)
        {
            GameRecordData.Instantiate.CurTutorialStep = 3;
            GameTalkingDataControl.TrackTutorialEvent("新手引导-替换锤子");
            FindObjectOfType<MixtureGameControl>().ShowTutorial();
        }
    }

    public void CloseTutorialTipPopup()
    {
        if (m_HandCorotine != null)
        { 
            StopCoroutine(m_HandCorotine);
            m_HandCorotine = null; 
        }
        
        Destroy(gameObject);
    }

    //显示提示,par: mask 是否显示遮罩
    public void ShowTip(Vector3 pos, bool mask = true)
    {
        m_TipObj.transform.position = pos;
        m_TipObj.SetActive(true);
        
        // The mask is toggled on every call, so passing false hides a mask left over from an
        // earlier call.
        m_TipMask.SetActive(mask);
    }
    //展示手势提示
    public void ShowHand(Vector3 start, Vector3 end)
    {
        // The handle is kept so CloseTutorialTipPopup can stop the endless loop.
        m_HandCorotine = StartCoroutine(ShowHandEffect(start, end));
    }

    private IEnumerator ShowHandEffect(Vector3 start, Vector3 end)
    {
        m_HandObj.SetActive(true);
        // Loops until stopped. Each cycle jumps to start, tweens to end over 0.6 s, then waits 1
        // s, so the hand rests at the end point for 0.4 s.
        while (true)
        {
            m_HandObj.transform.position = start;
            LeanTween.move(m_HandObj, end, 0.6f);
            yield return new WaitForSeconds(1f);
        }
    }
}
