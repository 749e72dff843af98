/*
 * Runs the hammer-merging screen. It lets the player buy hammers into grid slots, drag them onto
 * each other to merge or swap, drop them on a recycle area for gold, or drop them on a display
 * area to pick the active tool. Init wires the buttons and the drag callbacks, then rebuilds the
 * slots from saved levels. Dragging is split across three callbacks: OnDragStart highlights
 * matching slots, OnDragEnd settles the drop, and OnViewClickUp clears the highlights. A tutorial
 * step counter kept in GameRecordData runs from -1 up to 5. Purchases, drops and input advance it,
 * and ShowTutorial and HideTutorial change which element is drawn above the tutorial overlay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;
using System;
using VivoSdk.Union;
using Zalvivia;
using Vector3 = UnityEngine.Vector3;

/// <summary>
/// Most state here lives in shared singletons, such as slot data, records, gold and tutorial step,
/// and this component keeps only the references and flags below. The tutorial cases index slots 0,
/// 1 and 2 directly, so m_MixtureToolViews needs at least three entries.
/// </summary>
public class MixtureGameControl : MonoBehaviour
{
    [SerializeField]
    private GameMixtureGenerateButton m_GenerateBtn;

    [SerializeField]
    private GameUINormalButton m_PlayBtn;

    [SerializeField]
    private GameUINormalButton m_SettingBtn;

    [SerializeField]
    private GameUINormalButton m_StoreBtn;

    [SerializeField]
    private GameUINormalButton m_TaskBtn;

    /// <summary>
    /// Set when the top unlocked hammer level rises. The next merge passes it to ShowMixtureEffect
    /// and then clears it, so only the merge that reached the new level gets that treatment.
    /// </summary>
    private bool m_IsMaxLevelChange = false;

    [SerializeField]
    private GameControl m_GameControl;

    /// <summary>
    /// Holds the popup made by ShowGameStartOfflinePopup. When it is set, ShowMixtureGame waits for
    /// it to close before opening the daily task popup. That method therefore has to run before
    /// ShowMixtureGame for the popups to chain.
    /// </summary>
    private GameOfflinePopup m_OfflinePopup = null;

    /// <summary>
    /// One-time setup. The button and drag callbacks are assigned with =, which replaces any
    /// earlier handler. The max-level event uses +=, so each call to Init adds one more
    /// subscription.
    /// </summary>
    public void Init()
    {
        m_GenerateBtn.OnUINormalBtnClick = OnGenerateBtnClick;
        GameActionLibrary.OnMixtureToolViewDragStart = OnDragStart;
        GameActionLibrary.OnMixtureToolViewDragEnd = OnDragEnd;
        GameActionLibrary.OnMixtureToolViewClickUp = OnViewClickUp;
        m_PlayBtn.OnUINormalBtnClick = OnPlayBtnClick;
        m_SettingBtn.OnUINormalBtnClick = OnSettingBtnClick;
        m_StoreBtn.OnUINormalBtnClick = OnStoreBtnClick;
        m_TaskBtn.OnUINormalBtnClick = OnTaskBtnClick;
        GameActionLibrary.OnMaxLevelChange += OnMaxLevelChange;
        if (Debug.isDebugBuild)
        {
            InitDebug();
        }
        foreach (var item in m_MixtureToolViews)
        {
            // A slot can be used only when its index is below the top level plus 4. For example, a
            // CurToolMaxLevel of 2 enables slot indices 0 to 5 and disables the rest.
            if ((int)item.Index < GameToolRecordData.Instantiate.CurToolMaxLevel + 4)
            {
                item.IsEnable = true;
            }
            else
            {
                item.IsEnable = false;
            }
            // A saved level of 0 means the slot was empty. Any other level is loaded back into
            // MixtureGameData before the view is refreshed, so the view draws from the restored
            // data.
            int level = GameToolRecordData.Instantiate.GetToolViewLevel((int)item.Index);
            if (level != 0)
            {
                MixtureGameData.Instantiate.AddMixtureItemData(item.Index, level);
                item.UpdateView();
            }
        }
    }

    /// <summary>
    /// Applies the same enable rule as Init when the top level rises, without reloading slot
    /// contents. It also flags the next merge effect.
    /// </summary>
    private void OnMaxLevelChange()
    {
        m_IsMaxLevelChange = true;
        foreach (var item in m_MixtureToolViews)
        {
            if ((int)item.Index < GameToolRecordData.Instantiate.CurToolMaxLevel + 4)
            {
                item.IsEnable = true;
            }
            else
            {
                item.IsEnable = false;
            }
        }
    }

    private void OnStoreBtnClick()
    {
        GameStorePopup.Create(GamePopupParent.Instantiate.transform);
    }

    private void OnTaskBtnClick()
    {
        GameTaskPopup.Create(GamePopupParent.Instantiate.transform);
    }

    private void OnSettingBtnClick()
    {
        Debug.LogError("Setting Button Click !");
        ShowSettingPopup();
    }

    /// <summary>
    /// The popup is parented to this object, so it is deactivated together with the screen when
    /// HideMixtureGame runs.
    /// </summary>
    public void ShowSettingPopup()
    {
        GameSettingPopup.Create(transform);
    }

    /// <summary>
    /// Starting the mini game from tutorial step 4 also ends the tutorial at step 5. HideTutorial
    /// then clears the play button's sorting override.
    /// </summary>
    private void OnPlayBtnClick()
    {
        if (GameRecordData.Instantiate.CurTutorialStep == 4)
        {
            GameRecordData.Instantiate.CurTutorialStep = 5;
            HideTutorial();
        }
        HideMixtureGame();
    }

    /// <summary>
    /// Leaves this screen for the mini game. It shows the banner, counts and tracks the entry, and
    /// restarts GameControl before deactivating this object and turning off the top HUD.
    /// </summary>
    public void HideMixtureGame()
    {
        GameAdsControl.Instantiate.ShowBanner("小游戏界面");
        GameRecordData.Instantiate.MiniGameEnterTimes++;
        GameTalkingDataControl.TrackEnterMiniGameEvent();
        m_GameControl.Restart();
        gameObject.SetActive(false);
        GamePopupParent.Instantiate.TopHud = false;
    }

    /// <summary>
    /// The reverse of HideMixtureGame: it plays the screen's music, hides the banner and turns on
    /// the top HUD. The startup chain runs in this order: offline popup, then daily task popup,
    /// then tutorial.
    /// </summary>
    public void ShowMixtureGame()
    {
        GameAudioManager.Instantiate.PlayMusic(GameSoundData.Instantiate.MixtureGame_BG, false);
        GameAdsControl.Instantiate.HideBanner("小游戏界面");
        gameObject.SetActive(true);
        GameData.Instantiate.TestDebug = false;
        GamePopupParent.Instantiate.TopHud = true;
        if (m_OfflinePopup == null)
        {
            ShowGameStartTaskPopup();
        }
        else
        {
            // Replaces any earlier close callback on the stored popup, so only this chain runs
            // when it closes.
            m_OfflinePopup.OnOfflinePopupClose = () =>
            {
                ShowGameStartTaskPopup();
            };
        }
    }

    /// <summary>
    /// DateTime.MinValue marks an unset offline time. Elapsed time is measured in UTC and the popup
    /// is created only once it reaches the configured minimum in minutes.
    /// </summary>
    public void ShowGameStartOfflinePopup()
    {
        if (GameRecordData.Instantiate.OfflineTime != DateTime.MinValue)
        {
            TimeSpan timeSpan = DateTime.UtcNow.Subtract(GameRecordData.Instantiate.OfflineTime);
            if (timeSpan.TotalMinutes >= GameConfigData.SHOW_OFFLINE_LIMIT_MIN_TIME)
            {
                m_OfflinePopup = GameOfflinePopup.Create(GamePopupParent.Instantiate.transform, timeSpan);
            }
        }
    }

    /// <summary>
    /// Runs at most once per local calendar day. It is keyed on CurDialyTime being before today's
    /// date, and it stamps today before opening, so reopening the screen the same day skips
    /// straight to the tutorial.
    /// </summary>
    private void ShowGameStartTaskPopup()
    {
        if (GameTaskRecordData.Instantiate.CurDialyTime < DateTime.Today)
        {
            // The daily count goes up only when the previous day's value of CurDialyGot is 1, and
            // this happens before the new day is stamped.
            if (GameTaskRecordData.Instantiate.CurDialyGot == 1)
            {
                GameTaskRecordData.Instantiate.CurDialyCount++;
            }
            GameTaskRecordData.Instantiate.CurDialyTime = DateTime.Today;
            var task = GameTaskPopup.Create(GamePopupParent.Instantiate.transform);
            task.OnTaskPopupClose = () =>
            {
                OpenGameShowTutorial();
            };
        }
        else
        {
            OpenGameShowTutorial();
        }
    }

    /// <summary>
    /// A step of -1 means the tutorial has not started. It is moved to step 0 here, and every other
    /// step is shown as it stands.
    /// </summary>
    private void OpenGameShowTutorial()
    {
        if (GameRecordData.Instantiate.CurTutorialStep == -1)
        {
            GameTalkingDataControl.TrackTutorialEvent("新手引导-快捷买锤");
            GameRecordData.Instantiate.CurTutorialStep = 0;
        }
        ShowTutorial();
    }

    #region Debug Test
    private void InitDebug()
    {
        m_DebugBtn.gameObject.SetActive(true);
        m_AutoBtn.gameObject.SetActive(true);
        m_AutoBtn.OnUINormalBtnClick = OnAutoBtnClick;
        m_DebugBtn.OnUINormalBtnClick = OnDebugBtnClick;
    }

    /// <summary>
    /// The repeating call is found by the method's name as a string, so renaming AutoCheckLevelUp
    /// silently stops the auto mode. The 0.4 s delay and interval mean one merge attempt every 0.4
    /// s.
    /// </summary>
    private void OnAutoBtnClick()
    {
        m_Auto = !m_Auto;
        if (m_Auto)
        {
            InvokeRepeating("AutoCheckLevelUp", 0.4f, 0.4f);
            m_AutoTxt.text = "AUTO : ON";
        }
        else
        {
            CancelInvoke("AutoCheckLevelUp");
            m_AutoTxt.text = "AUTO : OFF";
        }
    }

    /// <summary>
    /// Scans pairs of occupied slots in list order and merges the first pair with equal hammer
    /// levels. It returns after a single merge, so each tick does at most one.
    /// </summary>
    private void AutoCheckLevelUp()
    {
        for (int i = 0; i < m_MixtureToolViews.Count; i++)
        {
            if (!m_MixtureToolViews[i].IsFree)
            {
                for (int j = i + 1; j < m_MixtureToolViews.Count; j++)
                {
                    if (!m_MixtureToolViews[j].IsFree)
                    {
                        if (m_MixtureToolViews[i].m_ItemData.HammerLevel == m_MixtureToolViews[j].m_ItemData.HammerLevel)
                        {
                            MixtureGameData.Instantiate.ReplaceMixtureItemData(m_MixtureToolViews[i].m_ItemData, m_MixtureToolViews[j].m_ItemData);
                            m_MixtureToolViews[i].UpdateView();
                            m_MixtureToolViews[j].UpdateView();
                            return;
                        }
                    }
                }
            }
        }
    }

    [SerializeField]
    private GameUINormalButton m_AutoBtn;

    private bool m_Auto = false;

    [SerializeField]
    private Text m_AutoTxt;

    [SerializeField]
    private GameUINormalButton m_DebugBtn;

    private void OnDebugBtnClick()
    {
        GameDebugPopup.Create(transform);
    }
    #endregion

    [SerializeField]
    private MixtureRecoverView m_RecoverView;

    [SerializeField]
    private MixtureToolShowView m_ToolShowView;

    /// <summary>
    /// Removes the hammer's data first, then credits the recycle value for its level. It refreshes
    /// the now-empty view and flies a gold effect from the recycle area to the gold counter.
    /// </summary>
    private void OnRecoverClick(MixtureToolView toolView)
    {
        MixtureGameData.Instantiate.RemoveMixtureItemData(toolView.m_ItemData);
        // The recycle value is stored as a string and parsed to BigInteger, so amounts beyond long
        // range are kept. A non-numeric string makes Parse throw before any gold is added,
        // although the item data has already been removed.
        BigInteger num = BigInteger.Parse(GameGLDData.Instantiate.ToolItemDatas.GetToolBaseData(toolView.m_ItemData.HammerLevel).RecycleGlod);
        GameGlodRecordData.Instantiate.AddGlod(num);
        toolView.UpdateView();

        GameGemMulitEffect.Create(GamePopupParent.Instantiate.transform, m_RecoverView.transform.position,
            GamePopupParent.Instantiate.GlodView.IconPos, MoneyType.Glod, "+" + GameData.Instantiate.GetNumStr(num));
    }

    /// <summary>
    /// Picks the dragged hammer's level as the active tool. The hammer stays in its slot, and the
    /// refresh snaps the dragged view back.
    /// </summary>
    private void OnChangeToolClick(MixtureToolView toolView)
    {
        GameToolRecordData.Instantiate.CurSelectToolLevel = toolView.m_ItemData.HammerLevel;
        toolView.UpdateView();
    }

    [SerializeField]
    private List<MixtureToolView> m_MixtureToolViews;

    /// <summary>
    /// Called when a press on a slot ends. It clears every tray highlight and swaps the recycle
    /// area back out for the generate button.
    /// </summary>
    private void OnViewClickUp()
    {
        foreach (var item in m_MixtureToolViews)
        {
            item.ShowOrHideTray(false);
        }
        m_RecoverView.gameObject.SetActive(false);
        m_GenerateBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// While a hammer is dragged, the recycle area replaces the generate button. Every other
    /// occupied slot with the same hammer level shows its tray as a merge target. This assumes the
    /// dragged view holds item data.
    /// </summary>
    private void OnDragStart(MixtureToolView selectView)
    {
        m_RecoverView.gameObject.SetActive(true);
        m_GenerateBtn.gameObject.SetActive(false);
        foreach (var item in m_MixtureToolViews)
        {
            if (item.m_ItemData != null)
            {
                if (item != selectView)
                {
                    if (item.m_ItemData.HammerLevel == selectView.m_ItemData.HammerLevel)
                    {
                        item.ShowOrHideTray(true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Settles a drop at screen position pos. Tutorial steps 1 to 3 each accept only their one
    /// target and return early. Outside the tutorial, targets are tried in this order: recycle
    /// area, another enabled slot, the tool display area. Any other drop snaps the hammer back.
    /// </summary>
    private void OnDragEnd(MixtureToolView toolView, Vector3 pos)
    {
        MixtureToolView replaceItem = null;
        if (GameRecordData.Instantiate.CurTutorialStep == 1)
        {
            // Step 1 accepts only a drop on slot 2, which the step 1 hand animation points at from
            // slot 1. A drop elsewhere just redraws the dragged hammer.
            replaceItem = m_MixtureToolViews[2];
            if (replaceItem.CheckReplaceItem(pos) && replaceItem.IsEnable)
            {
                ReplaceResult res = MixtureGameData.Instantiate.ReplaceMixtureItemData(toolView.m_ItemData, replaceItem.m_ItemData);
                if (res == ReplaceResult.Mixture)
                {
                    GameRecordData.Instantiate.CurTutorialStep = 2;
                    GameTalkingDataControl.TrackTutorialEvent("新手引导-回收");
                    // A new top level shows step 2 when its unlock popup closes; otherwise it shows now.
                    if (m_IsMaxLevelChange)
                        HideTutorial();
                    else
                        ShowTutorial();
                    toolView.UpdateView();
                    StartCoroutine(replaceItem.ShowMixtureEffect(m_IsMaxLevelChange));
                    GameAudioManager.Instantiate.PlaySfx(GameSoundData.Instantiate.Common_Unlock);
                    m_IsMaxLevelChange = false;
                }
            }
            else
            {
                toolView.UpdateView();
            }
            m_RecoverView.gameObject.SetActive(false);
            m_GenerateBtn.gameObject.SetActive(true);
            return;
        }
        // Step 2 accepts only the recycle area. Any other drop leaves the hammer in place and
        // keeps the step unchanged.
        if (GameRecordData.Instantiate.CurTutorialStep == 2)
        {
            if (m_RecoverView.CheckReplaceItem(pos))
            {
                GameRecordData.Instantiate.CurTutorialStep = 3;
                GameTalkingDataControl.TrackTutorialEvent("新手引导-替换锤子");
                // The step is advanced before ShowTutorial, so the popup for step 3 is built.
                ShowTutorial();
                OnRecoverClick(toolView);
                m_RecoverView.gameObject.SetActive(false);
                m_GenerateBtn.gameObject.SetActive(true);
            }
            else
            {
                toolView.UpdateView();
            }
            return;
        }
        // Step 3 accepts only the tool display area. The tool is selected before the step moves to
        // 4, so the step 4 prompt sees the new tool.
        if (GameRecordData.Instantiate.CurTutorialStep == 3)
        {
            if (m_ToolShowView.CheckReplaceItem(pos))
            {
                OnChangeToolClick(toolView);
                GameRecordData.Instantiate.CurTutorialStep = 4;
                GameTalkingDataControl.TrackTutorialEvent("新手引导-开始小游戏");
                ShowTutorial();
            }
            else
            {
                toolView.UpdateView();
            }
            return;
        }
        // The recycle area is checked before the slots, so a point inside both recycles the
        // hammer.
        if (m_RecoverView.CheckReplaceItem(pos))
        {
            OnRecoverClick(toolView);
            m_RecoverView.gameObject.SetActive(false);
            m_GenerateBtn.gameObject.SetActive(true);
            return;
        }
        // Takes the first enabled slot, other than the source, whose rectangle contains the point.
        // Disabled slots are never drop targets.
        for (int i = 0; i < m_MixtureToolViews.Count; i++)
        {
            if (m_MixtureToolViews[i] != toolView)
            {
                if (m_MixtureToolViews[i].CheckReplaceItem(pos) && m_MixtureToolViews[i].IsEnable)
                {
                    replaceItem = m_MixtureToolViews[i];
                    break;
                }
            }
        }
        if (replaceItem != null)
        {
            // An empty target receives the dragged item's data under its own index, and both views
            // are redrawn.
            if (replaceItem.IsFree)
            {
                MixtureGameData.Instantiate.ResetMixtureItemData(toolView.m_ItemData, replaceItem.Index);
                toolView.UpdateView();
                replaceItem.UpdateView();
            }
            else
            {
                // On an occupied target, the data layer decides the outcome. Replace swaps the
                // hammers with a move effect on both views. Mixture merges them into the target
                // with the unlock sound. Any other result redraws both views unchanged.
                ReplaceResult res = MixtureGameData.Instantiate.ReplaceMixtureItemData(toolView.m_ItemData, replaceItem.m_ItemData);
                if (res == ReplaceResult.Replace)
                {
                    StartCoroutine(toolView.ShowReplaceEffect(replaceItem.transform.position));
                    StartCoroutine(replaceItem.ShowReplaceEffect(replaceItem.transform.position));
                }
                else if (res == ReplaceResult.Mixture)
                {
                    toolView.UpdateView();
                    StartCoroutine(replaceItem.ShowMixtureEffect(m_IsMaxLevelChange));
                    GameAudioManager.Instantiate.PlaySfx(GameSoundData.Instantiate.Common_Unlock);
                    m_IsMaxLevelChange = false;
                }
                else
                {
                    toolView.UpdateView();
                    replaceItem.UpdateView();
                }
            }
            // After a slot drop the generate button refreshes, and the recycle area is swapped
            // back out for it. The tool display branch below leaves both as they are.
            m_GenerateBtn.UpdateUI();
            m_RecoverView.gameObject.SetActive(false);
            m_GenerateBtn.gameObject.SetActive(true);

        }
        else if (m_ToolShowView.CheckReplaceItem(pos))
        {
            OnChangeToolClick(toolView);
        }
        else
        {
            toolView.UpdateView();
        }
    }

    /// <summary>
    /// Buys the current generate level's hammer into a free slot. A purchase at tutorial step 0
    /// moves the tutorial to step 1, the merge lesson.
    /// </summary>
    private void OnGenerateBtnClick()
    {
        // Fails early when no enabled slot is empty, before any cost is read or charged.
        if (!IsToolViewFree())
        {
            GameTalkingDataControl.TrackBuyHummerFailueEvent("没有空余格子");
            GameTipManage.Instantiate.CreateTipPopup("没有空余格子！");
            return;
        }
        int level = GameGLDData.Instantiate.ToolItemDatas.CurGenerateLevel;
        var toolBase = GameGLDData.Instantiate.ToolItemDatas.GetToolBaseData(level);
        // The price comes from the gold record for the level. It is charged only when the balance
        // covers it, and then the generate level's cost state is updated before the button redraws
        // its price.
        var money = GameGlodRecordData.Instantiate.GetLevelCurGlod(toolBase.ToolLevel);
        if (GameGlodRecordData.Instantiate.Glod >= money)
        {
            GameTalkingDataControl.TrackBuyHummerSuccessEvent();
            GameGlodRecordData.Instantiate.RecordGlod(money);
            GameGLDData.Instantiate.ToolItemDatas.SetCurGlod(toolBase.ToolLevel);
            m_GenerateBtn.UpdateGlod();
            GenerateToolView(level);
            if (GameRecordData.Instantiate.CurTutorialStep == 0)
            {
                GameRecordData.Instantiate.CurTutorialStep = 1;
                GameTalkingDataControl.TrackTutorialEvent("新手引导-合成");
                ShowTutorial();
            }
        }
        else
        {
            GameTalkingDataControl.TrackBuyHummerFailueEvent("金币不足");
            GameTipManage.Instantiate.CreateTipPopup("购买失败，金币不足");
            // When gold is short, the reward popup offers another way to get the hammer. On
            // success, the hammer is generated and the cost state is updated without charging any
            // gold.
            GameRewardToolPopup.Create(transform, toolBase).OnPopupClose = (success) =>
            {
                if (success)
                {
                    GameGLDData.Instantiate.ToolItemDatas.SetCurGlod(toolBase.ToolLevel);
                    m_GenerateBtn.UpdateGlod();
                    GenerateToolView(level);
                }
            };
        }
    }

    /// <summary>
    /// True as soon as one slot is both enabled and empty, and false for an empty list.
    /// </summary>
    public bool IsToolViewFree()
    {
        bool has = false;
        for (int i = 0; i < m_MixtureToolViews.Count; i++)
        {
            if (m_MixtureToolViews[i].IsEnable)
            {
                if (m_MixtureToolViews[i].IsFree)
                {
                    has = true;
                    break;
                }
            }
        }
        return has;
    }

    /// <summary>
    /// Places a new hammer of the given level in the first empty slot in list order and returns
    /// whether one was found. This check does not look at IsEnable.
    /// </summary>
    public bool GenerateToolView(int level)
    {
        MixtureToolView temp = null;
        for (int i = 0; i < m_MixtureToolViews.Count; i++)
        {
            if (m_MixtureToolViews[i].IsFree)
            {
                temp = m_MixtureToolViews[i];
                break;
            }
        }
        if (temp != null)
        {
            MixtureGameData.Instantiate.AddMixtureItemData(temp.Index, level);
            temp.UpdateView();
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// At step 4 the first new touch or left mouse press anywhere ends the tutorial, the same as
    /// pressing the play button.
    /// </summary>
    private void Update()
    {
        if (GameRecordData.Instantiate.CurTutorialStep == 4)
        {
            if (Input.touchCount > 0)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began)
                {
                    GameRecordData.Instantiate.CurTutorialStep = 5;
                    HideTutorial();
                }
            }
            if (Input.GetMouseButtonDown(0))
            {
                GameRecordData.Instantiate.CurTutorialStep = 5;
                HideTutorial();
            }
        }
        // On Android the Escape key, which is the back button, hands control to the SDK's exit
        // call.
        if (Application.platform == RuntimePlatform.Android)
        {
            //Android返回键
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                VivoUnionSDK.exit(new VivoExitCallback());
            }
        }
    }

    #region 新手引导
    /// <summary>
    /// The current tutorial popup, or null when none is shown. HideTutorial closes it before any
    /// new one is made.
    /// </summary>
    private GameTutorialTipPopup m_TutorialPopup;

    /// <summary>
    /// Callers advance CurTutorialStep first and then call this, so the step can move on and its
    /// prompt be rebuilt in one place. Steps 5 and above show nothing.
    /// </summary>
    public void ShowTutorial()
    {
        HideTutorial();
        if (GameRecordData.Instantiate.CurTutorialStep >= 5)
        {
            return;
        }
        // The step number is cast straight to TutorialTipType, so each step 0 to 4 needs a
        // matching enum value. A step of -1 would also be cast.
        m_TutorialPopup = GameTutorialTipPopup.Create((TutorialTipType)GameRecordData.Instantiate.CurTutorialStep, transform);
        switch (GameRecordData.Instantiate.CurTutorialStep)
        {
            // Each step lifts its target's Canvas above the overlay. Step 0 highlights the
            // generate button, step 1 slot 1 (dragged to slot 2), step 2 slot 2 (dragged to the
            // recycle spot), step 3 slot 0 (dragged to the tool display) and step 4 the play
            // button.
            case 0:
                {
                    m_GenerateBtn.GetComponent<Canvas>().overrideSorting = true;
                    m_TutorialPopup.ShowTip(m_GenerateBtn.transform.position, true);
                    break;
                }
            case 1:
                {
                    m_MixtureToolViews[1].GetComponent<Canvas>().overrideSorting = true;
                    m_TutorialPopup.ShowHand(m_MixtureToolViews[1].transform.position, m_MixtureToolViews[2].transform.position);
                    break;
                }
            case 2:
                {
                    m_MixtureToolViews[2].GetComponent<Canvas>().overrideSorting = true;
                    m_TutorialPopup.ShowHand(m_MixtureToolViews[2].transform.position, m_GenerateBtn.transform.position);
                    break;
                }
            case 3:
                {
                    m_MixtureToolViews[0].GetComponent<Canvas>().overrideSorting = true;
                    m_TutorialPopup.ShowHand(m_MixtureToolViews[0].transform.position, m_ToolShowView.transform.position);
                    break;
                }
            case 4:
                {
                    m_PlayBtn.GetComponent<Canvas>().overrideSorting = true;
                    m_TutorialPopup.ShowTip(m_PlayBtn.transform.position, false);
                    break;
                }
        }
    }

    /// <summary>
    /// Clears the sorting override of the element lifted at the previous step, because it runs
    /// after the step has been advanced. For example, moving from step 1 to 2 resets slot 1 and
    /// then ShowTutorial lifts slot 2.
    /// </summary>
    private void HideTutorial()
    {
        if (m_TutorialPopup != null)
        {
            m_TutorialPopup.CloseTutorialTipPopup();
            m_TutorialPopup = null;
        }
        switch (GameRecordData.Instantiate.CurTutorialStep)
        {
            case 1:
                {
                    m_GenerateBtn.GetComponent<Canvas>().overrideSorting = false;
                    break;
                }
            case 2:
                {
                    m_MixtureToolViews[1].GetComponent<Canvas>().overrideSorting = false;
                    break;
                }
            case 3:
                {
                    m_MixtureToolViews[2].GetComponent<Canvas>().overrideSorting = false;
                    break;
                }
            case 4:
                {
                    m_MixtureToolViews[0].GetComponent<Canvas>().overrideSorting = false;
                    break;
                }
            case 5:
                {
                    m_PlayBtn.GetComponent<Canvas>().overrideSorting = false;
                    break;
                }
        }
    }
    #endregion
}

/// <summary>
/// Drop target for recycling hammers. OnDragEnd asks it whether the drop point falls inside it.
/// </summary>
public class MixtureRecoverView : MonoBehaviour
{
    [SerializeField]
    private Camera m_Camera;

    /// <summary>
    /// Tests the screen point against this RectTransform as seen by m_Camera. For a Screen Space
    /// Overlay canvas that camera is null.
    /// </summary>
    public bool CheckReplaceItem(Vector3 pos)
    {
        if (RectTransformUtility.RectangleContainsScreenPoint(transform.GetComponent<RectTransform>(), pos, m_Camera))
        {
            return true;
        }
        return false;
    }
}

/// <summary>
/// Drop target for choosing the active tool. It uses the same screen-point rectangle test as the
/// recycle area.
/// </summary>
public class MixtureToolShowView : MonoBehaviour
{
    [SerializeField]
    private Camera m_Camera;

    public bool CheckReplaceItem(Vector3 pos)
    {
        if (RectTransformUtility.RectangleContainsScreenPoint(transform.GetComponent<RectTransform>(), pos, m_Camera))
        {
            return true;
        }
        return false;
    }
}
