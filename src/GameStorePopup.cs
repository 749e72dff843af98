/*
 * Store popup with two tabs that share one scroll content. Init binds each label button to
 * OnLabelBtnClick and opens the first tab. Switching tabs updates every tab's selected look,
 * destroys the rows tracked in m_StoreViews, builds new rows from either the tool table or the
 * break-item table, resizes the content to fit, and sets its scroll position. The scroll rect is
 * disabled during each rebuild and enabled again at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameStorePopup : GamePopupBase
{
    [SerializeField] private Transform m_ContentTrans; //内容物体

    [SerializeField] private List<GameLabelButton> m_LabelBtns; //标签按钮

    private RectTransform m_ContentRectTrans;
    private GridLayoutGroup m_ContentLayoutGroup;

    /// <summary>
    /// Every row created for the current page, kept so the next tab switch can destroy them before
    /// building new ones.
    /// </summary>
    private List<GameObject> m_StoreViews = new List<GameObject>();  //实例化List
    private LabelType m_CurLabelType;

    [SerializeField] private ScrollRect m_ScrollRect;   //滚动视图

    public static GameStorePopup Create(Transform parent)
    {
        var gameStorePopup = GameLoadTool.Instantiate<GameStorePopup>("Store/GameStorePopup", parent, GameLoadTool.TransStayOption.Non);
        gameStorePopup.Init();
        return gameStorePopup;
    }

    protected override void Init()
    {
        base.Init();
        foreach (var labelBtn in m_LabelBtns)
        {
            labelBtn.OnLabelBtnClick = OnLabelBtnClick;
        }
        m_ContentRectTrans = m_ContentTrans.GetComponent<RectTransform>();
        m_ContentLayoutGroup = m_ContentTrans.GetComponent<GridLayoutGroup>();
        // Opens the first configured tab, so m_LabelBtns needs at least one entry.
        OnLabelBtnClick(m_LabelBtns[0].LabelType);
    }

    //点击标签按钮
    private void OnLabelBtnClick(LabelType type)
    {
        //重复点击判断
        if (m_CurLabelType == type)
        {
            return;
        }
        m_CurLabelType = type;
        foreach (var labelBtn in m_LabelBtns)
        {
            // Only the button whose type matches the new tab is shown as selected; all others
            // revert to the normal sprite.
            labelBtn.ChangeStatus(labelBtn.LabelType == m_CurLabelType);
        }

        // Any other LabelType only changes the selection look and builds no page.
        switch (m_CurLabelType)
        {
            case LabelType.Store_Hammer:
                SwitchHummer();
                break;
            case LabelType.Store_Shard:
                SwitchBreakItem();
                break;
            
        }
    }

    //切换锤子页面
    private void SwitchHummer()
    {
        // Turned off while rows are replaced and the content is moved, then turned back on once
        // the layout and position are final.
        m_ScrollRect.enabled = false;
        //先销毁上一次生成物
        if (m_StoreViews.Count != 0)
        {
            foreach (var go in m_StoreViews)
            {
                Destroy(go);
            }
            m_StoreViews.Clear();
        }

        var gameBaseDatas = GameGLDData.Instantiate.ToolItemDatas.m_ToolItemBaseDatas;
        foreach (var gameBaseData in gameBaseDatas)
        {
            var storeView = GameStoreToolView.Create(m_ContentTrans, gameBaseData);
            m_StoreViews.Add(storeView.gameObject);
        }
        // The height counts one cell per row: n cells plus n-1 gaps. For example, 10 rows with 200
        // cell height and 20 spacing give 2000 + 180 = 2180.
        m_ContentRectTrans.sizeDelta = new Vector2(m_ContentRectTrans.sizeDelta.x, m_ContentLayoutGroup.cellSize.y * gameBaseDatas.Count + m_ContentLayoutGroup.spacing.y * (gameBaseDatas.Count - 1));
        //初始化位置（定位到达到最高级锤子）
        float pos = 0;
        // The offset skips rows by how far the top level exceeds 6. Max level 9 gives count 3, and
        // with 200 cells and 20 spacing that is pos 600 + 40 = 640. At level 6 or below, pos stays
        // 0.
        var count = GameToolRecordData.Instantiate.CurToolMaxLevel - 6;
        if (count >= 1)
        {
            pos = m_ContentLayoutGroup.cellSize.y * count + m_ContentLayoutGroup.spacing.y * (count - 1);
        }
        m_ContentTrans.localPosition = new Vector3(m_ContentTrans.localPosition.x, pos, m_ContentTrans.localPosition.z); 
        m_ScrollRect.enabled = true;

    }

    //切换解锁物品页面
    public void SwitchBreakItem()
    {
        m_ScrollRect.enabled = false;
        //先销毁上一次生成物
        if (m_StoreViews.Count != 0)
        {
            foreach (var go in m_StoreViews)
            {
                Destroy(go);
            }
            m_StoreViews.Clear();
        }
        var gameBaseDatas = GameGLDData.Instantiate.BreakItemDatas.m_BreakItemBaseDatas;
        foreach (var gameBaseData in gameBaseDatas)
        {
            //先生成未解锁的
            if (gameBaseData.ItemId > GameItemRecordData.Instantiate.CurUnlockItemIds)
            {
                var storeView = GameStoreItemView.Create(m_ContentTrans, gameBaseData, this);
                m_StoreViews.Add(storeView.gameObject);
            }
        }

        foreach (var gameBaseData in gameBaseDatas)
        {
            //其次生成已解锁的
            if (gameBaseData.ItemId <= GameItemRecordData.Instantiate.CurUnlockItemIds)
            {
                var storeView = GameStoreItemView.Create(m_ContentTrans, gameBaseData, this);
                m_StoreViews.Add(storeView.gameObject);
            }
        }


        m_ContentRectTrans.sizeDelta = new Vector2(m_ContentRectTrans.sizeDelta.x, m_ContentLayoutGroup.cellSize.y * gameBaseDatas.Count + m_ContentLayoutGroup.spacing.y * (gameBaseDatas.Count - 1));
        // The item page always opens scrolled to the top.
        m_ContentTrans.localPosition = new Vector3(m_ContentTrans.localPosition.x, 0, m_ContentTrans.localPosition.z);
        m_ScrollRect.enabled = true;
    }



}
