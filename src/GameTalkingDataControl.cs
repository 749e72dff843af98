/*
 * Static analytics hooks for ad lifecycle, purchase, merge, mini-game and tutorial events, each
 * taking the event's location or detail as an argument, but every public method has an empty body,
 * so a call currently records nothing. TalkDataLog is the only method with code: it turns an event
 * name and its parameters into one line of text for the Unity log. No method here calls it. The
 * class keeps no state, so calls need no particular order, and InitTalkingData does not have to
 * run before the Track methods.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A plain class with only static members, not a MonoBehaviour, so callers need no scene object to
/// use it.
/// </summary>
public class GameTalkingDataControl
{
    #region 常规事件
    public static void InitTalkingData()
    {
    }

    public static void EndTalkingData()
    {
    }

    /// <summary>
    /// Builds text such as "~~~TalkingData~~~ ： eventName : Mix, level : 3" by appending each pair
    /// in the dictionary's enumeration order; a null dictionary gives just the name part.
    /// </summary>
    static void TalkDataLog(string eventName, Dictionary<string,object> dics)
    {
        var str = "~~~TalkingData~~~ ： eventName : " + eventName;
        if (dics != null)
        {
            foreach (var kv in dics)
            {
                // Each value must be non-null, since ToString is called on it directly; a null
                // value throws before anything is logged.
                str += ", " + kv.Key + " : " + kv.Value.ToString();
            }
        }
        // Written through Debug.LogError, so every event line shows at error severity in the Unity
        // log.
        Debug.LogError(str);
    }

    public static void TrackGameStartEvent()
    {
       
    }

    public static void TrackGameStartTimeEvent()
    {
      
    }

    public static void TrackGameEndEvent()
    {
      
    }

    public static void TrackRVLoadedEvent(string location)
    {
        
    }

    public static void TrackRVRequestEvent(string location)
    {
       
    }

    public static void TrackRVShowEvent(string location)
    {
       
    }

    public static void TrackRVLoadFailueEvent(string location)
    {
       
    }

    public static void TrackRVPlaySuccessEvent(string location)
    {
      
    }

    public static void TrackRVClickEvent(string location)
    {
       
    }

    public static void TrackRVPlayFailueEvent(string location)
    {
       
    }

    public static void TrackIntersititialRequestEvent(string location)
    {
       
    }

    public static void TrackIntersititialShowEvent(string location)
    {
       
    }

    public static void TrackIntersititialLoadedEvent(string location)
    {
      
    }

    public static void TrackIntersititialLoadFailueEvent(string location)
    {
      
    }

    public static void TrackIntersititialPlaySuccessEvent(string location)
    {
       
    }

    public static void TrackIntersititialPlaySkipEvent(string location)
    {
       
    }

    public static void TrackIntersititialClickEvent(string location)
    {
     
    }

    public static void TrackIntersititialPlayFailueEvent(string location)
    {
      
    }

    public static void TrackBannerRequestEvent(string location)
    {
        
    }

    public static void TrackBannerClickEvent(string location)
    {
      
    }

    public static void TrackBannerShowEvent(string location)
    {
      
    }

    public static void TrackBannerHideEvent(string location)
    {
      
    }

    public static void TrackBuyHummerSuccessEvent()
    {
        
    }

    public static void TrackBuyHummerFailueEvent(string failueStr)
    {
      
    }

    public static void TrackMixNewHummerEvent()
    {
      
    }

    public static void TrackMixHummerEvent(int hummerLevel)
    {
     
    }

    public static void TrackEnterMiniGameEvent()
    {
     
    }

    public static void TrackPlayMiniGameEvent()
    {
     
    }

    public static void TrackPlayMiniGameSuccessEvent()
    {
      
    }

    public static void TrackPlayMiniGameFailueEvent()
    {
        
    }

    /// <summary>
    /// eventName here is the tutorial step's own label, not the analytics event name that
    /// TalkDataLog takes.
    /// </summary>
    public static void TrackTutorialEvent(string eventName)
    {
        
    }
    #endregion
}
