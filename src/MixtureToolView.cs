/*
 * One slot of the merge board. UpdateView reads the slot's item from MixtureGameData by m_Index,
 * shows its icon and level, and while occupied runs a coroutine that periodically credits gold and
 * spawns a gain label. Pointer and drag handlers lift the icon under the finger and report start,
 * click-up and drop through GameActionLibrary events, which decide what happens next. The two
 * effect coroutines animate a swap or a merge and re-read the slot through UpdateView.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MixtureToolView : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerUpHandler, IPointerDownHandler
{
    [SerializeField] private Image m_Icon;
    [SerializeField] private Text m_LevelTxt;
    [SerializeField] private MixtureViewIndex m_Index;
    [SerializeField] private GameObject m_Select;

    private Canvas m_Canvas;

    /// <summary>
    /// Null when the slot is empty; the gold coroutine loops only while this is set.
    /// </summary>
    public MixtureItemData m_ItemData;
    private ToolItemBaseData m_CurItemBaseData;

    private Vector3 m_IconNormalPos;

    private bool m_IsEnable;
    /// <summary>
    /// Starts true so that the drag handlers ignore the slot until UpdateView finds an item.
    /// </summary>
    private bool m_IsFree = true;
    public bool IsEnable { 
        get { return m_IsEnable; }
        set 
        {
            // Toggling the active state fires OnEnable or OnDisable, which refresh the view or
            // stop the gold coroutine.
            m_IsEnable = value;
            gameObject.SetActive(m_IsEnable);
        }
    }

    private Coroutine m_AddGlodCoro;

    [SerializeField] Camera m_Camera;

    private bool m_IsDraging;
    private bool m_IsClick;

    [SerializeField] GameTrayEffect m_Tray;

    /// <summary>
    /// Applied in local space after the icon is placed under the pointer, which moves it 30 left
    /// and 80 up so it sits beside the finger.
    /// </summary>
    private Vector3 Offset = new Vector3(-30, 80, 0);

    void Awake()
    {
        // Captured before OnEnable, any tween or drag moves the icon; every reset and bounce
        // returns to this position.
        m_IconNormalPos = m_Icon.transform.localPosition;
    }

    void Start()
    {
        // This Canvas's overrideSorting is switched on while the icon is held so it draws above
        // the other slots, and off again on release.
        m_Canvas = m_Icon.GetComponent<Canvas>();
        UpdateView();
    }

    private void OnEnable()
    {
        UpdateView();
    }

    /// <summary>
    /// Stopping the coroutine clears its handle, so UpdateView on the next enable starts a new one.
    /// </summary>
    private void OnDisable()
    {
        if (m_AddGlodCoro!=null)
        {
            StopCoroutine(m_AddGlodCoro);
            m_AddGlodCoro = null;
        }
    }

    IEnumerator AddGlod()
    {
        while (m_ItemData!=null)
        {
            // The interval shrinks by 0.15 s per hammer level, with a floor of 3 s. Level 10 gives
            // 6 - 1.5 = 4.5 s, and level 20 and above give 3 s.
            float time=6-m_ItemData.HammerLevel* 0.15f;
            if (time<3)
            {
                time = 3;
            }
            // A GlodSpeed of 100 is the normal rate. At 200, a 4.5 s interval becomes 2.25 s.
            yield return new WaitForSeconds(time * 100 / GameRecordData.Instantiate.GlodSpeed);
            if (m_ItemData != null)
            {
                // The bounce is skipped while the icon is held so it does not fight the pointer
                // positioning.
                if (!m_IsClick)
                {
                    LeanTween.moveLocalY(m_Icon.gameObject, m_IconNormalPos.y + 20, 0.1f).setOnComplete(() =>
                    {
                        LeanTween.moveLocalY(m_Icon.gameObject, m_IconNormalPos.y, 0.1f).setEase(LeanTweenType.easeOutBack);
                    });
                }

                // Gold per tick scales with both the interval and the speed. With GoldPerSecond
                // "10", GlodSpeed 100 and time 4.5, the result is 10*100*4500/1000 = 4500. The
                // BigInteger division truncates any fraction.
                System.Numerics.BigInteger add = System.Numerics.BigInteger.Parse(m_CurItemBaseData.GoldPerSecond)*GameData.Instantiate.GlodSpeed*(int)(time*1000)/1000;
                GameAddGlodControl.Create(transform, add);
                GameGlodRecordData.Instantiate.AddGlod(add);
            }
        }
    }

    public bool IsFree { 
        get { return m_IsFree; }
        set { m_IsFree = value; }
    }

    public MixtureViewIndex Index
    {
        get { return m_Index; }
        set { m_Index = value; }
    }

    public void UpdateView()
    {
        // The icon position is reset first, so a refresh also undoes any offset left by a drag or
        // tween.
        m_Icon.transform.localPosition = m_IconNormalPos;

        m_ItemData = MixtureGameData.Instantiate.GetMixtureItemData(m_Index);
        
        if (m_ItemData!=null)
        {
            m_CurItemBaseData = GameGLDData.Instantiate.ToolItemDatas.GetToolBaseData(m_ItemData.HammerLevel);
        }
        // A missing base data for the hammer level is treated like an empty slot.
        if (m_ItemData != null&& m_CurItemBaseData!=null)
        {
            m_Icon.sprite = Resources.Load<Sprite>(m_CurItemBaseData.IconPath);
            m_Icon.gameObject.SetActive(true);
            m_LevelTxt.transform.parent.gameObject.SetActive(true);
            m_LevelTxt.text = m_CurItemBaseData.ToolLevel.ToString();
            m_IsFree = false;
            // The null check prevents a second gold coroutine when the view is refreshed while it
            // is already occupied.
            if (m_AddGlodCoro==null)
            {
                m_AddGlodCoro = StartCoroutine(AddGlod());
            }
        }
        else
        {
            m_Icon.sprite = null;
            m_Icon.gameObject.SetActive(false);
            m_LevelTxt.transform.parent.gameObject.SetActive(false);
            m_IsFree = true;

            if (m_AddGlodCoro!=null)
            {
                StopCoroutine(m_AddGlodCoro);
                m_AddGlodCoro = null;
            }
        }
    }

    /// <summary>
    /// The icon jumps to the given world position (where the dragged item was dropped), then slides
    /// home while growing to 1.4x, and finally settles back to 1x. The whole effect takes about 0.4
    /// s, and a caller can yield on it.
    /// </summary>
    public IEnumerator ShowReplaceEffect(Vector3 pos)
    {
        UpdateView();
        m_Icon.transform.position = pos;
        LeanTween.moveLocal(m_Icon.gameObject,m_IconNormalPos,0.2f);
        LeanTween.scale(m_Icon.gameObject, Vector3.one*1.4f, 0.2f);
        yield return new WaitForSeconds(0.3f);
        LeanTween.scale(m_Icon.gameObject, Vector3.one, 0.1f);
        yield return new WaitForSeconds(0.1f);
    }

    public IEnumerator ShowMixtureEffect(bool isChangeMaxLevel)
    {
        // The copy is made from the current IconPath before UpdateView loads the merged level. The
        // two icons move 100 units apart, then meet in the middle, and the copy is destroyed.
        var moveIcon=GameMoveToolIcon.Create(m_Icon.transform.parent,m_Icon.transform.localPosition,m_CurItemBaseData.IconPath);
        LeanTween.moveLocalX(moveIcon.gameObject, m_IconNormalPos.x+100, 0.18f);
        LeanTween.moveLocalX(m_Icon.gameObject, m_IconNormalPos.x - 100, 0.18f);
        yield return new WaitForSeconds(0.22f);
        LeanTween.moveLocalX(moveIcon.gameObject, m_IconNormalPos.x, 0.1f).setEase(LeanTweenType.easeInQuad);
        LeanTween.moveLocalX(m_Icon.gameObject, m_IconNormalPos.x, 0.1f).setEase(LeanTweenType.easeInQuad);
        yield return new WaitForSeconds(0.1f);
        Destroy(moveIcon.gameObject);
        UpdateView();

        // Starting from zero scale makes the new level pop in with an overshoot ease.
        m_Icon.transform.localScale = Vector3.zero;
        LeanTween.scale(m_Icon.gameObject, Vector3.one, 0.2f).setEase(LeanTweenType.easeOutBack);

        // 特效
        var particle=GameLoadTool.Instantiate<ParticleSystem>("Effect/mixtureEffect",transform, GameLoadTool.TransStayOption.Non);
        particle.Play();
        yield return new WaitForSeconds(0.5f);
        Destroy(particle.gameObject);

        if (isChangeMaxLevel)
        {
            // 如果广告加载成功播放一条广告
            if (GameAdsControl.Instantiate.IntersititialIsReady&& GameToolRecordData.Instantiate.CurToolMaxLevel>GameConfigData.SHOW_INTERSITITIAL_AFTER_LEVEL)
            {
                GameAdsControl.Instantiate.ShowIntersititial("获得新锤子", null);
            }

            // 弹新工具提示
            var tooldata=GameGLDData.Instantiate.ToolItemDatas.GetToolBaseData(GameToolRecordData.Instantiate.CurToolMaxLevel);

            // The control is found now so the close callback uses that instance.
            var mixtureControl = FindObjectOfType<MixtureGameControl>();
            GameUnlockToolPopup.Create(GamePopupParent.Instantiate.transform,tooldata).OnPopupClose=()=> {
                if (GameRecordData.Instantiate.CurTutorialStep==2)// 第二步教学
                {
                    mixtureControl.ShowTutorial();
                }
            };
        }
    }

    /// <summary>
    /// Empty slots ignore every drag callback, so only an occupied icon can be moved.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (m_IsFree)
        {
            return;
        }
        m_IsDraging = true;
        m_Icon.transform.position=m_Camera.ScreenToWorldPoint(eventData.position);
        m_Icon.transform.localPosition += Offset;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (m_IsFree)
            return;
        m_Icon.transform.position = m_Camera.ScreenToWorldPoint(eventData.position);
        m_Icon.transform.localPosition += Offset;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (m_IsFree)
            return;
        // The listener receives the icon's screen position and decides where the item lands.
        // m_IsDraging is cleared afterwards.
        m_Canvas.overrideSorting = false;
        var result= m_Camera.WorldToScreenPoint(m_Icon.transform.position);
        GameActionLibrary.OnMixtureToolViewDragEnd(this, result);

        m_IsDraging = false;
    }

    public bool CheckReplaceItem(Vector3 pos)
    {
        // The point is tested 10 pixels lower against this slot's rect through m_Camera.
        if (RectTransformUtility.RectangleContainsScreenPoint(transform.GetComponent<RectTransform>(), pos - new Vector3(0, 10, 0), m_Camera))
        {
            return true;
        }
        return false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.LogError("~~~~~~OnPointerUp");
        // This runs for empty slots too, so listeners hear click-up on every release.
        m_IsClick = false;
        GameActionLibrary.OnMixtureToolViewClickUp();

        // A press without a drag snaps the icon back here; after a drag, OnEndDrag reports the
        // drop.
        if (!m_IsDraging)
        {
            m_Canvas.overrideSorting = false;
            m_Icon.transform.localPosition = m_IconNormalPos;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (m_IsFree)
        {
            return;
        }
        m_IsClick = true;

        // Listeners are told about the press before the icon is lifted under the pointer.
        GameActionLibrary.OnMixtureToolViewDragStart(this);
        
        m_Canvas.overrideSorting = true;
        m_Icon.transform.position = m_Camera.ScreenToWorldPoint(eventData.position);
        m_Icon.transform.localPosition += Offset;
    }

    public void ShowOrHideTray(bool show)
    {
        m_Tray.gameObject.SetActive(show);
    }
}
