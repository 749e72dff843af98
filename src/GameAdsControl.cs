/*
 * A lazily created singleton that survives scene loads, starts the Vivo Union SDK and answers the
 * game's ad queries. RequestPermission is the step that initialises the SDK and logs in. The ad
 * methods make no SDK calls and only read GameRecordData for the player's level. Reward and
 * interstitial requests always report false to their callback, so callers must treat false as no
 * reward.
 */
using UnityEngine;
using VivoSdk.Union;
using System;
public class GameAdsControl : MonoBehaviour
{
    private static GameAdsControl _adsControl;
    /// <summary>
    /// The first get creates a GameObject named "ads Control", marks it DontDestroyOnLoad and adds
    /// this component; every later get returns the same instance.
    /// </summary>
    public static GameAdsControl Instantiate
    {
        get
        {
            if(_adsControl == null)
            {
                var obj = GameObject.Instantiate(new GameObject());
                obj.name = "ads Control";
                GameObject.DontDestroyOnLoad(obj);
                _adsControl = obj.AddComponent<GameAdsControl>();
            }
            return _adsControl;
        }
    }

    public void Init()
    {
        
    }

    public void RequestPermission()
    {
        // The permission request runs only while OpenGameTimes is below 2, but init and login run
        // on every call.
        if (GameRecordData.Instantiate.OpenGameTimes < 2)
        {
            VivoUnionSDK.requestPermissionIfNecessary();
        }
        VivoUnionSDK.init("YOUR_APP_ID", "YOUR_APP_KEY", "YOUR_CP_ID", false);
        VivoUnionSDK.login();

    }

    private DateTime m_IntersititialTime = DateTime.MinValue;

    #region 激励视频广告

    public bool m_CanShowBanner = false;

    public bool RVIsReady
    {
        get
        {
            return true;
        }
    }

    public void ShowRV(string name,Action<bool> action = null)
    {
        if (action != null)
        {
            action(false);
        }
    }
    #endregion

    #region 插屏广告

    public bool IntersititialIsReady
    {
        get
        {
            // True from level 3 onward; for example, CurLevel 2 gives false and CurLevel 3 gives
            // true.
            return GameRecordData.Instantiate.CurLevel >= 3;
        }
    }

    public void ShowIntersititial(string name, Action<bool> action = null)
    {
        if (action != null)
        {
            action(false);
        }
    }
    #endregion

    #region Banner广告

    public bool BannerIsReady
    {
        get
        {
            return GameRecordData.Instantiate.CurLevel >= 3;
        }
    }

    public void ShowBanner(string name)
    {
        // Below level 3 this returns silently; otherwise it only logs.
        if (!this.BannerIsReady) return;
        Debug.LogError("Show Banner");
    }

    public void HideBanner(string name)
    {
        Debug.LogError("Hide Banner");
    }
    #endregion
}
