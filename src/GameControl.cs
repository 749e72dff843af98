/*
 * Runs one round of the smashing mini-game. Start hooks the static touch callbacks. Restart calls
 * Init to reset the background, UI, items and tool and to enter the Init state, and the first
 * touch then moves the round to Play. Item code reports each break through the public Break
 * methods, which add currency, slow the UI or end the round. Ending a round disables touch, stops
 * items and tool and starts the win or failure coroutine, and Revival undoes that stop. A separate
 * one-second coroutine adds passive gold from Restart until ReturnMixtureGame stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameControl : MonoBehaviour
{
    [SerializeField]
    GameLoadingView m_LoadingView;
    GameStatus m_CurGameStatus;
    GameTutorialTipPopup m_TutorialTip;
    [SerializeField]
    GameItemsControl m_ItemsControl;
    [SerializeField]
    GameToolControl m_ToolControl;
    [SerializeField]
    GameUIControl m_UIControl;
    [SerializeField]
    GameBGControl m_BGControl;
    [SerializeField]
    MixtureGameControl m_MixtureGameControl;

    private void Awake()
    {
        Application.targetFrameRate = 60;
        Zalvivia.GameAudioManager.Instantiate.Init(GameRecordData.Instantiate.SoundOn);
    }

    // Start is called before the first frame update
    void Start()
    {
        InitTouchEvent();
    }

    void Init()
    {
        m_BGControl.ChangeGameBG();

        m_UIControl.Init();

        m_ItemsControl.Init();

        if (GameData.Instantiate.TestDebug)
        {
            m_ToolControl.Init(GameData.Instantiate.DebugToolLevel);
        }
        else
        {
            m_ToolControl.Init(GameToolRecordData.Instantiate.CurSelectToolLevel);
        }

        ChangeGameStatus(GameStatus.Init);

        // Touch is enabled only after UI, items and tool are initialised, so OnTouchStart never
        // reaches a tool that has not been set up for this round.
        GameTouchEventControl.m_CanTouch = true;

        // Per-round counters are reset on every Init; m_MiniGamePlayTime is then counted in whole
        // seconds by MiniGamePlayTime.
        GameLevelData.Instantiate.m_PlayGameClickCount = 0;
        GameLevelData.Instantiate.m_MiniGamePlayTime = 0;
    }

    Coroutine playTimeCoro;

    /// <summary>
    /// WaitForSeconds uses scaled time, so the count stops while Time.timeScale is zero. Each entry
    /// into Play stops the previous instance first, so only one counter runs.
    /// </summary>
    IEnumerator MiniGamePlayTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            GameLevelData.Instantiate.m_MiniGamePlayTime += 1;
        }
    }

    /// <summary>
    /// Stores the state and runs its entry actions. Finished has no entry action here; storing it
    /// only stops OnTouchStart from treating the next touch as a round start.
    /// </summary>
    void ChangeGameStatus(GameStatus status)
    {
        m_CurGameStatus = status;
        switch (m_CurGameStatus)
        {
            case GameStatus.Init:
                StartCoroutine(m_UIControl.ShowStartTip());
                break;
            case GameStatus.Play:
                if (playTimeCoro != null)
                {
                    StopCoroutine(playTimeCoro);
                }
                playTimeCoro = StartCoroutine(MiniGamePlayTime());
                // Revival also enters Play, so a revived round counts as another play and sends
                // another analytics event, while m_MiniGamePlayTime continues from its current
                // value.
                GameRecordData.Instantiate.MiniGamePlayTimes++;
                GameTalkingDataControl.TrackPlayMiniGameEvent();
                StartCoroutine(m_UIControl.ShowPlayView());
                break;
        }
    }

    void InitTouchEvent()
    {
        GameTouchEventControl.OnTouchStart = OnTouchStart;
        GameTouchEventControl.OnTouchEnd = OnTouchEnd;
    }

    /// <summary>
    /// The first touch of a round closes the start tip, enters Play and begins breaking; later
    /// touches only begin breaking. Every touch adds one to the round's click count.
    /// </summary>
    void OnTouchStart()
    {
        if (m_CurGameStatus == GameStatus.Init)
        {
            m_UIControl.EndStartTip();
            ChangeGameStatus(GameStatus.Play);
        }
        m_ToolControl.TryToStartBreak();
        GameLevelData.Instantiate.m_PlayGameClickCount += 1;
    }

    void OnTouchEnd()
    {
        m_ToolControl.TryToStopBreak(false);
    }

    public void BreakFragileItem()
    {
        AddGlod();
    }

    public void BreakTreasureItem()
    {
        AddGem();
    }

    public void BreakRewardItem()
    {
        AddGlod();
        AddGem();
    }

    /// <summary>
    /// A sturdy item does not end the round; it shakes the tool and lowers the speed shown by the
    /// UI.
    /// </summary>
    public void BreakSturdyItem()
    {
        m_ToolControl.StartShake();
        m_UIControl.ReduceOneSpeed();
    }
    public void BreakFirmItem()
    {
        GameFinished(false);
    }

    public void BreakFinishItem()
    {
        GameFinished(true);
    }

    /// <summary>
    /// Win sequence: the tool effect plays, then after one second the unlock count rises and an
    /// interstitial may show on odd level numbers (1, 3, 5 and so on). After another second comes
    /// one popup per newly unlocked item, and the win popup comes last.
    /// </summary>
    IEnumerator ShowBreakWinEffect()
    {
        m_ToolControl.ShowWinEffect();
        yield return new WaitForSeconds(1f);

        GameRecordData.Instantiate.CurUnlockItemLevelCount ++;
        if (GameAdsControl.Instantiate.IntersititialIsReady
            && GameRecordData.Instantiate.CurLevel % 2 == 1)
        {
            GameAdsControl.Instantiate.ShowIntersititial("游戏胜利", null);
        }
        yield return new WaitForSeconds(1f);

        List<int> ids = GameGLDData.Instantiate.BreakItemDatas.GetCurLevelUnlockItemId();
        bool unlockItemPopupClose=true;
        foreach (int id in ids)
        {
            // Only ids above the saved unlocked id get a popup; for example, with CurUnlockItemIds
            // at 5 and ids {4, 6}, only item 6 is shown.
            if(id>GameItemRecordData.Instantiate.CurUnlockItemIds)
            {
                GameUnlockItemPopup popup= GameUnlockItemPopup.Create(m_UIControl.transform,GameGLDData.Instantiate.BreakItemDatas.GetItemBaseData(id));
                unlockItemPopupClose = false;
                popup.OnPopupClose = ()=> {
                    unlockItemPopupClose = true;
                };
                // The popup's close callback sets the flag and this loop polls it every frame, so
                // the next popup, or the win popup, waits until the current one is closed.
                while (!unlockItemPopupClose)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        GameWinPopup.Create(GamePopupParent.Instantiate.transform);
    }

    IEnumerator ShowBreakFailueEffect()
    {
        // Yielding on the started coroutine makes the failure popup wait until the tool's failure
        // effect has finished.
        yield return StartCoroutine(m_ToolControl.ShowFailueEffect());
        ShowFailuePopup();
    }

    public void ShowFailuePopup()
    {
        GameFailedPopup.Create(m_UIControl.transform);
    }

    void AddGlod()
    {
        m_UIControl.AddGlod();
    }

    void AddGem()
    {
        m_UIControl.AddGem();
    }

    /// <summary>
    /// FinishedGame runs first, so touch is off and items and tool have stopped before either
    /// effect coroutine begins.
    /// </summary>
    void GameFinished(bool win)
    {
        FinishedGame();
        Debug.LogError("本关共生成物品个数为：" + m_ItemsControl.m_MaxCount);
        if (win)
        {
            StartCoroutine(ShowBreakWinEffect());
        }
        else
        {
            StartCoroutine(ShowBreakFailueEffect());
        }
    }

    /// <summary>
    /// The tutorial tip is closed only on level 1 when one is held, and the field is then cleared
    /// so a later call leaves it alone.
    /// </summary>
    public void FinishedGame()
    {
        if (GameRecordData.Instantiate.CurLevel == 1
           && m_TutorialTip != null)
        {
            m_TutorialTip.CloseTutorialTipPopup();
            m_TutorialTip = null;
        }

        ChangeGameStatus(GameStatus.Finished);
        // Play time stops with the round; Revival's return to Play starts it again.
        if (playTimeCoro != null)
            StopCoroutine(playTimeCoro);
        GameTouchEventControl.m_CanTouch = false;
        m_ItemsControl.IsPlaying = false;
        m_ToolControl.IsPlaying = false;
    }

    public void Revival()
    {
        ChangeGameStatus(GameStatus.Play);
        GameTouchEventControl.m_CanTouch = true;
        m_ItemsControl.IsPlaying = true;
        m_ToolControl.IsPlaying = true;
        // Uses the saved tool selection even when TestDebug is set, unlike Init, which would use
        // DebugToolLevel.
        m_ToolControl.Init(GameToolRecordData.Instantiate.CurSelectToolLevel);
    }

    /// <summary>
    /// Started by Restart only while null, and set back to null by ReturnMixtureGame, so repeated
    /// restarts never stack gold coroutines.
    /// </summary>
    Coroutine addGlodCoro;

    public void ReturnMixtureGame()
    {
        m_MixtureGameControl.ShowMixtureGame();
        if (addGlodCoro != null)
        {
            StopCoroutine(addGlodCoro);
            addGlodCoro = null;
        }
    }

    public void Restart()
    {
        Debug.LogError("GameControl->Restart");
        Init();
        if (addGlodCoro == null)
        {
            addGlodCoro = StartCoroutine(AddGlodWithGame());
        }
        
        if (GameLevelData.Instantiate.CurLevelGameGld.type == LevelType.Type_Reward)
        {
            Zalvivia.GameAudioManager.Instantiate.PlayMusic(GameSoundData.Instantiate.MiniGame_RewardBG, false);
        }
        else
        {
            Zalvivia.GameAudioManager.Instantiate.PlayMusic(GameSoundData.Instantiate.MiniGame_NormalBG, false);
        }
    }

    /// <summary>
    /// Adds MinSpeedGlod to the saved gold every second without checking round state, so gold keeps
    /// arriving during win and fail popups.
    /// </summary>
    IEnumerator AddGlodWithGame()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            GameGlodRecordData.Instantiate.AddGlod(GameGlodRecordData.Instantiate.MinSpeedGlod);
        }
    }

    public Transform ExplosionPoint
    {
        get
        {
            return m_ToolControl.CurToolExplosionPoint();
        }
    }
}
