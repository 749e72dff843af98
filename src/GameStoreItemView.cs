/*
 * One row of the break-item store page. Init fills the icon, level and name from BreakItemBaseData
 * and subscribes to OnUnlockItem, so every live row refreshes when any item unlocks. UpdateStatus
 * chooses one of three looks: the next item in order shows either a video button or a countdown
 * depending on the cooldown, earlier items show as unlocked, and later items show as locked and
 * dimmed. Watching a video starts a new cooldown and marks this item unlocked. After the unlock
 * popup closes, it raises the unlock and red-dot events.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameStoreItemView : MonoBehaviour
{
    //商城物品基本数据
    private BreakItemBaseData m_ItemData;
    //物品图片
    [SerializeField] private Image m_IconImg;

    //等级文本
    [SerializeField] private Text m_LevelTxt;
    //物品名称
    [SerializeField] private Text m_ItemNameTxt;
    //解锁内容
    [SerializeField] private Text m_ContentTxt;
    //锁定描述
    [SerializeField] private Text m_LockTxt;
    //激活BTN
    [SerializeField] private GameUINormalButton m_RVBtn;
    //解锁倒计时
    [SerializeField] private Text m_UnlockTime;

    /// <summary>
    /// The owning popup. Its parent transform becomes the parent of the unlock popup, so that popup
    /// is not a child of the store.
    /// </summary>
    private GameStorePopup m_StorePopup;

    public static GameStoreItemView Create(Transform parent, BreakItemBaseData ItemData, GameStorePopup storePopup)
    {
        var gameStoreItemView = GameLoadTool.Instantiate<GameStoreItemView>("store/GameStoreItemView", parent, GameLoadTool.TransStayOption.Non);
        gameStoreItemView.Init(ItemData, storePopup);
        return gameStoreItemView;
    }

    private void Init(BreakItemBaseData ItemData, GameStorePopup storePopup)
    {
        m_ItemData = ItemData;
        m_StorePopup = storePopup;
        m_IconImg.sprite = Resources.Load<Sprite>(m_ItemData.IconPath);
        // The level label uses ItemId; for example, item 3 reads "Lv.3:".
        m_LevelTxt.text = string.Format("Lv.{0}:", m_ItemData.ItemId);
        m_ItemNameTxt.text = m_ItemData.ItemName;
        UpdateStatus();
        m_RVBtn.OnUINormalBtnClick = OnRvBtnClick;
        // Removed again in OnDestroy. Each row alive at the time receives every unlock and
        // recomputes its own state.
        GameActionLibrary.OnUnlockItem += OnUnlockItemEvent;
    }

    
    private void OnDestroy()
    {
        GameActionLibrary.OnUnlockItem -= OnUnlockItemEvent;
    }

    void OnUnlockItemEvent(int id)
    {
        UpdateStatus();
    }

    //更新锁定状态
    public void UpdateStatus()
    {
        // Only the single item right after the last unlocked one can be acted on. For example,
        // with CurUnlockItemIds at 3, only item 4 takes this branch.
        if (m_ItemData.ItemId == GameItemRecordData.Instantiate.CurUnlockItemIds + 1)
        {
            m_LockTxt.gameObject.SetActive(false);
            m_IconImg.color = new Color(1, 1, 1, 1);
            //是否能解锁
            if (GameItemRecordData.Instantiate.NextUnlockItemTime < System.DateTime.Now)
            {
                m_RVBtn.gameObject.SetActive(true);
                m_UnlockTime.transform.parent.gameObject.SetActive(false);
             
            }
            else
            {
                m_RVBtn.gameObject.SetActive(false);
                m_UnlockTime.transform.parent.gameObject.SetActive(true);
                // Once the cooldown ends, the countdown coroutine itself shows the video button
                // and hides the timer.
                StartCoroutine(ShowUnlockTime());
            }
            m_ContentTxt.text = "点击按钮提前解锁";
        }
        else
        {
            m_RVBtn.gameObject.SetActive(false);
            m_UnlockTime.transform.parent.gameObject.SetActive(false);
            m_LockTxt.gameObject.SetActive(true);
            m_ContentTxt.text = string.Format("通关第{0}关解锁", m_ItemData.levelUnlock);
            // Here the item is not the next one. Items at or below the unlocked count are already
            // owned: with 3 unlocked, items 1 to 3 read as unlocked, and items 5 onward stay
            // dimmed and locked.
            if (m_ItemData.ItemId <= GameItemRecordData.Instantiate.CurUnlockItemIds)
            {
                m_IconImg.color = new Color(1, 1, 1, 1);
                m_LockTxt.text = "已 解 锁";
            }
            else
            {
                m_IconImg.color = new Color(0, 0, 0, 0.5098039f);
                m_LockTxt.text = "未 解 锁";
            }
        }
    }

    private void OnRvBtnClick()
    {
        if (GameAdsControl.Instantiate.RVIsReady)
        {
            GameAdsControl.Instantiate.ShowRV("看视频解锁物品", success =>
            {
                if (success)
                {
                    // The cooldown restarts from now and lasts UNLOCK_ITEM_RV_LIMIT_MIN minutes,
                    // which puts the next item back into countdown.
                    GameItemRecordData.Instantiate.NextUnlockItemTime = System.DateTime.Now.AddMinutes(GameConfigData.UNLOCK_ITEM_RV_LIMIT_MIN);
                    // Sets the unlocked count to this item's ID. Only the next item shows the
                    // button, so in effect this raises the count by one.
                    GameItemRecordData.Instantiate.CurUnlockItemIds = m_ItemData.ItemId;
                    // The events fire only when the unlock popup closes, so the rows and the tab's
                    // red dot refresh after the player dismisses it.
                    GameUnlockItemPopup.Create(m_StorePopup.transform.parent, m_ItemData).OnPopupClose = () =>
                    {
                        if (GameActionLibrary.OnUnlockItem != null)
                        {
                            GameActionLibrary.OnUnlockItem(GameItemRecordData.Instantiate.CurUnlockItemIds);   
                        }

                        if (GameActionLibrary.OnChangeBreakItemLabelBtnRedPoint != null)
                        {
                            GameActionLibrary.OnChangeBreakItemLabelBtnRedPoint();
                        }
                    };
                }
                else
                {
                    GameTipManage.Instantiate.CreateTipPopup("视频播放失败");
                }

            });
        }
        else
        {
            GameTipManage.Instantiate.CreateTipPopup("视频加载中，请稍后");
        }
    }


    //显示解锁倒计时
    private IEnumerator ShowUnlockTime()
    {
        // Rechecked against the clock once per second; the loop ends as soon as the stored unlock
        // time is no longer in the future.
        while (GameItemRecordData.Instantiate.NextUnlockItemTime > System.DateTime.Now)
        {
            var dif = GameItemRecordData.Instantiate.NextUnlockItemTime - System.DateTime.Now;
            // Formats the remaining time from TimeSpan parts; for example, 1 h 5 min 9 s left
            // shows 01:05:09.
            m_UnlockTime.text = string.Format("{0:D2}:{1:D2}:{2:D2}", dif.Hours, dif.Minutes, dif.Seconds);
            yield return new WaitForSeconds(1f);
        }
        // Reached when the cooldown has passed. It swaps the timer for the video button and asks
        // the break-item tab to recompute its red dot.
        m_RVBtn.gameObject.SetActive(true);
        m_UnlockTime.transform.parent.gameObject.SetActive(false);
        if (GameActionLibrary.OnChangeBreakItemLabelBtnRedPoint != null)
        {
            GameActionLibrary.OnChangeBreakItemLabelBtnRedPoint();
        }
    }
}
