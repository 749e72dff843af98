/*
 * Owns the player's current tool and a small state machine (None, Breaking, Shakeing) that turns
 * touch input into calls on the tool item. TryToStartBreak acts only from None, and TryToStopBreak
 * acts only from Breaking. StartShake forces Shakeing until the tool's shake-end callback returns
 * the state to None and resumes breaking if the touch is still held. It also toggles the speed
 * view's SpeedUp along with breaking, swaps tool prefabs by path, and plays win and failure
 * animations on its own Animator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zalvivia;

public class GameToolControl : MonoBehaviour
{

    private GameToolItemBase m_CurToolItem;

    private ToolStatus m_CurToolStatus;

    [SerializeField]
    private GameSpeedView m_SpeedView;

    private bool m_IsPlaying = true;


    /// <summary>
    /// Default pose, replaced in Start by the pose set in the scene; Init restores it each round.
    /// </summary>
    Vector3 m_NormalPos = new Vector3(0.56f, -2.24f, 0.72f);

    Vector3 m_NormalRotation = new Vector3(0, 20, 0);

    /// <summary>
    /// Destroys the old tool before loading the new one, so only one tool child exists, and rewires
    /// the shake callback to the new instance.
    /// </summary>
    public void ChangeTool(string toolPath)
    {

        if (m_CurToolItem != null)
        {
            Destroy(m_CurToolItem.gameObject);
            m_CurToolItem = null;
        }

        m_CurToolItem = GameLoadTool.Instantiate<GameToolItemBase>(toolPath, transform, GameLoadTool.TransStayOption.Non);
        m_CurToolItem.transform.localPosition = Vector3.zero;
        m_CurToolItem.transform.localEulerAngles = new Vector3(0, 0, 45);

        m_CurToolItem.OnEndShakeEvent = OnEndShake;
    }

    public Transform CurToolExplosionPoint()
    {
        return m_CurToolItem.ExplosionPoint;
    }

    public void ShowWinEffect()
    {
        var animator = GetComponent<Animator>();
        animator.enabled= true;
        m_CurToolItem.transform.localEulerAngles = new Vector3(0, 0, 30);
        animator.Play("success",0,0);
    }

    /// <summary>
    /// Must run as a coroutine. It turns the tool collider off for the 1.5 s death animation,
    /// restores it afterwards and disables the Animator again.
    /// </summary>
    public IEnumerator ShowFailueEffect()
    {
        var animator = GetComponent<Animator>();
        animator.enabled = true;
        var toolCollider = m_CurToolItem.GetComponent<BoxCollider>();
        toolCollider.enabled = false;
        m_CurToolItem.transform.localEulerAngles = new Vector3(0, 0, 0);
        animator.Play("death",0, 0);
        yield return new WaitForSeconds(1.5f);
        animator.enabled = false;
        toolCollider.enabled = true;
    }

    void Start()
    {
        m_NormalPos = transform.localPosition;
        m_NormalRotation = transform.localEulerAngles;
    }

    public void Init(int selectToolLevel)
    {
        // Set before the tool is replaced; setting true never triggers a stop.
        IsPlaying = true;
        var animator = GetComponent<Animator>();
        animator.enabled = false;

        transform.localPosition = m_NormalPos;
        transform.localEulerAngles = m_NormalRotation;
        var toolItem = GameGLDData.Instantiate.ToolItemDatas.GetToolBaseData(selectToolLevel);
        ChangeTool(toolItem.ItemPath);
    }

    public void TryToStartBreak()
    {
        if (m_CurToolStatus == ToolStatus.None)
        {
            m_CurToolStatus = ToolStatus.Breaking;
            m_SpeedView.SpeedUp = true;
            m_CurToolItem.StartBreak();
        }
    }

    /// <summary>
    /// SpeedUp is cleared even when no break is running. finished is passed on to the tool, where
    /// true makes the hammer stop mid-swing.
    /// </summary>
    public void TryToStopBreak(bool finished = false)
    {
        m_SpeedView.SpeedUp = false;

        if (m_CurToolStatus == ToolStatus.Breaking)
        {
            m_CurToolStatus = ToolStatus.None;

            m_CurToolItem.StopBreak(finished);
        }
    }

    public void StartShake()
    {
        // Overrides any state, including Breaking, without calling StopBreak; the tool's own
        // StartShake stops its swing.
        m_CurToolStatus = ToolStatus.Shakeing;
        m_SpeedView.SpeedUp = false;
        m_CurToolItem.StartShake();
    }

    private void OnEndShake()
    {
        m_CurToolStatus = ToolStatus.None;

        // Breaking resumes automatically only while the touch is still held and the round is still
        // playing.
        if (GameTouchEventControl.m_IsTouching && IsPlaying == true)
        {

            TryToStartBreak();
        }
    }

    public bool IsPlaying
    {
        get { return m_IsPlaying; }
        set
        {
            m_IsPlaying = value;

            // Ending play forces an immediate, finished stop of any break.
            if (m_IsPlaying == false)
            {
                TryToStopBreak(true);
            }
        }
    }
}
