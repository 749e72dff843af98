/*
 * Handles startup and the app lifecycle. It keeps the screen awake, starts analytics and ads,
 * copies the saved audio settings, adds one to the play-time counter every second and chooses the
 * mixture screen based on the current level. On pause it stores UTC timestamps. On resume it can
 * show an offline popup or an interstitial, depending on the minutes elapsed. Both steps are
 * skipped when the pause came from an ad.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{

    [SerializeField]
    MixtureGameControl m_MixtureGameControl;


    [SerializeField]
    GameControl m_MiniGameControl;

     

    /// <summary>
    /// Set in Start, so that pause events arriving before setup are ignored.
    /// </summary>
    bool m_GameStart = false;

    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GameTalkingDataControl.InitTalkingData();
    }
    

    void Start()
    {
        GameRecordData.Instantiate.OpenGameTimes++;
        GameAdsControl.Instantiate.RequestPermission();
        GameTalkingDataControl.TrackGameStartEvent();
        GameTalkingDataControl.TrackGameStartTimeEvent();


        Zalvivia.GameAudioManager.Instantiate.MusicIsOn = GameRecordData.Instantiate.MusicOn;
        Zalvivia.GameAudioManager.Instantiate.SoundIsOn = GameRecordData.Instantiate.SoundOn;


        GameAdsControl.Instantiate.Init();

        m_GameStart = true;

        m_MixtureGameControl.Init();
        StartCoroutine(GameTime());

        // Level 1 hides the mixture game and skips the offline popup; any other level shows both.
        if (GameRecordData.Instantiate.CurLevel == 1)
        {
            m_MixtureGameControl.HideMixtureGame();
        }
        else
        {
            m_MixtureGameControl.ShowGameStartOfflinePopup();
            m_MixtureGameControl.ShowMixtureGame();
        }
    }

    private void OnDestroy()
    {
        GameTalkingDataControl.EndTalkingData();
    }


    IEnumerator GameTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            // Adds one for each second of running time while this object lives.
            GameRecordData.Instantiate.GameTimeMin++;
        }
    }

    void OnBannerIsShow(bool pReady)
    {
        if (pReady)
        {
            Debug.LogError("banner 显示！！！");
        }
        else
        {
            Debug.LogError("banner 隐藏！！！");
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (!m_GameStart)
            return;

        if (pauseStatus)
        {
            // A pause caused by an ad is not treated as leaving the game, so no timestamps are
            // written.
            if (!GameData.Instantiate.IsPlayingAds)
            {
                GameRecordData.Instantiate.OfflineTime = System.DateTime.UtcNow;
                GameData.Instantiate.PauseGameDateTime = System.DateTime.UtcNow;
                GameTalkingDataControl.TrackGameEndEvent();
            }

        }
        else
        {
            if (!GameData.Instantiate.IsPlayingAds)
            {
                // MinValue means no offline time was stored. For example, leaving 30 minutes ago
                // shows the popup when SHOW_OFFLINE_LIMIT_MIN_TIME is 30 or less.
                if (GameRecordData.Instantiate.OfflineTime != System.DateTime.MinValue)
                {
                    System.TimeSpan totalMin = System.DateTime.UtcNow.Subtract(GameRecordData.Instantiate.OfflineTime);
                    if (totalMin.TotalMinutes >= GameConfigData.SHOW_OFFLINE_LIMIT_MIN_TIME)
                    {
                        GameOfflinePopup.Create(GamePopupParent.Instantiate.transform, totalMin);
                    }
                }

                if (GameData.Instantiate.PauseGameDateTime != System.DateTime.MinValue)
                {
                    System.TimeSpan totalSecond = System.DateTime.UtcNow.Subtract(GameData.Instantiate.PauseGameDateTime);
                    // An interstitial is shown only when the pause lasted at least
                    // NEW_SESSION_TIME minutes and an ad is already loaded.
                    if (totalSecond.TotalMinutes >= GameConfigData.NEW_SESSION_TIME)
                    {
                        if (GameAdsControl.Instantiate.IntersititialIsReady)
                            GameAdsControl.Instantiate.ShowIntersititial("后台返回");

                    }
                }
            }
            // The ad flag is cleared on every resume, so it only affects the pause and resume pair
            // during which it was set.
            GameData.Instantiate.IsPlayingAds = false;
        }
    }

    private void OnApplicationQuit()
    {
        // Quitting also stamps the offline time, so the saved record holds a departure time even
        // when no pause event came first.
        GameRecordData.Instantiate.OfflineTime = System.DateTime.UtcNow;


    }
}
