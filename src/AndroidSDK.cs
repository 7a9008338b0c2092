/*
 * Connects the Unity game to the Android activity and to the zyTools component. Calls go out to
 * methods looked up by name on UnityPlayer.currentActivity, and public methods that take a single
 * string flag, such as PayCallBack, OnVideoAdCallBack and VideoInitSucc, turn the answers into the
 * stored callbacks. Awake sets the static instance, initialises zyTools and subscribes to its
 * events. When parameters arrive, GetParam and ZYSDKCALLBACK copy each non-empty value into the
 * static switches, the rate texts and the GameDefine fields. Rating eligibility, play time and a
 * countdown persist in PlayerPrefs through static properties that dereference Instance, so Awake
 * must run before them.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Unity adds a ZYTools component when this one is attached, so the GetComponent fallback in Awake
/// always has one to find on the same GameObject.
/// </summary>
[RequireComponent(typeof(ZYTools))]
public class AndroidSDK : MonoBehaviour
{

    /// <summary>
    /// Each Awake assigns it, so the last instance woken wins. It stays null before any Awake, and
    /// the static properties below dereference it.
    /// </summary>
    private static AndroidSDK _instance;

    public static AndroidSDK Instance
    {
        get
        {

            return _instance;
        }
    }

    /// <summary>
    /// When left unassigned in the inspector, Awake fills it from the same GameObject.
    /// </summary>
    public ZYTools zyTools;

    /// <summary>
    /// Passed as the first argument of zyTools.Init in Awake.
    /// </summary>
    public string zyKey;

    
    /// <summary>
    /// Call_Pay replaces it only when given a non-null callback. Unlike the ad and rate callbacks,
    /// PayCallBack does not clear it after invoking it.
    /// </summary>
    public AndroidSDKGameEvent<string> PayEvent;


    /// <summary>
    /// Stored only when an interstitial is requested with a callback. OnInterstitialAdClick invokes
    /// it once and then clears it.
    /// </summary>
    public AndroidSDKGameEvent<bool> onAdByCallBack;

   
    /// <summary>
    /// Replaced by CAll_ShowVideoAd when it gets a non-null callback. OnVideoAdCallBack invokes it
    /// once and then clears it.
    /// </summary>
    public AndroidSDKGameEvent<bool> onVideoAdCallBack;

 
    /// <summary>
    /// Rate stores it, and RateSuccess invokes it once with true and then clears it.
    /// </summary>
    public AndroidSDKGameEvent<bool> onRateSuccess;
  
    /// <summary>
    /// Start of the current foreground period, reset on resume. Pause and quit add the whole
    /// minutes since then to RunTime.
    /// </summary>
    DateTime start;

    /// <summary>
    /// AddParam replaces it only when given a non-null delegate.
    /// </summary>
    public AndroidSDKGameEvent AddParamCallBack;

    /// <summary>
    /// Set by VideoInitSucc. CAll_ShowVideoAd shows a video only while this is true, and
    /// Call_InitVideoAd skips its request once it is.
    /// </summary>
    [NonSerialized]
    public bool videoLoadAd = false;

  
    /// <summary>
    /// Turns on the countdown in Update_ThreeMinutes. FirstStartTime sets it on a first launch,
    /// SetTiming saves it, and a resume reloads it.
    /// </summary>
    [NonSerialized]
    public bool if_timing = false;
    /// <summary>
    /// Seconds gathered since the last countdown step. It returns to 0 each time timing drops by
    /// one.
    /// </summary>
    float tickElapsed = 0.0f;

    /// <summary>
    /// The value timing starts from when nothing is saved, and the value it returns to when the
    /// countdown ends.
    /// </summary>
    [NonSerialized]
    public int starttime;
    /// <summary>
    /// Remaining countdown in seconds, saved under the "timing" key and formatted by ShowTime.
    /// </summary>
    int timing;



    /// <summary>
    /// Cache for FirstStartTime. Whenever PlayerPrefs holds the key, each read overwrites it.
    /// </summary>
    string firstStartTime;

    /// <summary>
    /// Cache for RunTime, refreshed from PlayerPrefs on each read.
    /// </summary>
    int runTime = 0;

    /// <summary>
    /// Counts how often CommentWhether has allowed the prompt. It lives only in memory, so every
    /// new instance starts again at 0.
    /// </summary>
    int rateCountOnDay;

    /// <summary>
    /// Cache for IsRated, refreshed from PlayerPrefs on each read.
    /// </summary>
    bool isRated;



    /// <summary>
    /// Rate dialog texts used when IsTranslate is true. GetParam may replace each one with a
    /// non-empty remote value.
    /// </summary>
    public static string RateTitleCN = "玩的开心吗？";

    public static string RateTextCN = "给我们一个评价吧，祝你好运！\n";

    public static string RateYesButCN = "现在就去";

    public static string RateNoButCN = "以后再说";

    public static string RateSuccButCN = "感谢您的评价";





    /// <summary>
    /// Rate dialog texts used when IsTranslate is false. GetParam may override them in the same
    /// way.
    /// </summary>
    public static string RateTitleEN = "RATE US！";

    public static string RateTextEN = "Please give us a review.And good luck！\n";

    public static string RateYesButEN = "GO";

    public static string RateNoButEN = "No";

    public static string RateSuccButEN = "Thank you for your comment.";


    /// <summary>
    /// Minutes since the first launch that must pass before CommentWhether allows a prompt. It is
    /// parsed with int.Parse on every check.
    /// </summary>
    public static string TIME_INTERVAL = "30";

    /// <summary>
    /// Upper limit on the prompts that CommentWhether allows for one instance.
    /// </summary>
    public static string RateNumber = "3";

    /// <summary>
    /// Ad switches, held as strings. Only the exact value "1" enables the banner, interstitial or
    /// video calls. They start off and change only through GetParam.
    /// </summary>
    public static string BANNER = "0";
    public static string INTERSTITIAL = "0";
    public static string VIDEO = "0";
    /// <summary>
    /// Hour windows for JudgeTimeRange, written as start-end pairs joined by '|', with both ends
    /// inclusive. The default "0-24" accepts every hour.
    /// </summary>
    public static string TIME_RANGE = "0-24";



    /// <summary>
    /// Units that TDOA can return.
    /// </summary>
    public enum _time
    {
        days, housrs, minutes, seconds
    }


    /// <summary>
    /// Removes the handlers that Awake added, so zyTools stops calling into this destroyed
    /// component.
    /// </summary>
    void OnDestroy()
    {
        zyTools.kOnGetParamBack -= OnGetParamSuccess;
        zyTools.kOnRateBlock -= OnRateSuccess;
    }

    private void OnGetParamError(string errorMessage)
    {
        Debug.Log("在线参数错误：" + errorMessage);
    }




    /// <summary>
    /// GetParam runs before ZYSDKCALLBACK. If ZYSDKCALLBACK throws while parsing, the exception
    /// leaves this handler after the rate texts and ad switches have already been updated.
    /// </summary>
    private void OnGetParamSuccess(string msg)
    {
        Debug.Log("在线参数：" + msg);

        GetParam();
        ZYSDKCALLBACK();
    }

    private void OnRateSuccess()
    {
        RateSuccess();
    }

    /// <summary>
    /// Order matters here. _instance must exist before the FirstStartTime setter writes through
    /// Instance, and zyTools must be resolved before Init and the event subscriptions.
    /// </summary>
    void Awake()
    {

        _instance = this;

        // Stored only on the first launch, because the setter ignores writes once the key exists.
        // The text uses the current culture, and CommentWhether parses it back with
        // Convert.ToDateTime.
        FirstStartTime = System.DateTime.Now.ToString();
        if (zyTools == null)
        {
            zyTools = GetComponent<ZYTools>();
        }


        zyTools.Init(zyKey, "android", string.Empty);


        zyTools.InitAdsdk();


        // Rating results and parameter results reach this component only through these events.
        zyTools.kOnRateBlock += OnRateSuccess;
        zyTools.kOnGetParamBack += OnGetParamSuccess;
        zyTools.kOnGetParamError += OnGetParamError;
    }

    void Start()
    {
       
        // Requests a login from the activity before the analytics session starts.
        CAll_Login();

        Umeng.Analytics.Start();
       
    }
    void Update()
    {
       
       
    }

    /// <summary>
    /// On pause, the minutes played are added and the countdown is saved. On resume, the countdown
    /// state is reloaded and a new foreground period begins.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
           
            // Whole minutes of this foreground period: a 75-minute session adds 75.
            RunTime += (int)(System.DateTime.Now - start).TotalMinutes;
            SetTiming(timing);
        }
        else
        {
           
            // A missing key reads as false.
            if_timing = PlayerPrefs.HasKey("if_timing") ? (PlayerPrefs.GetInt("if_timing") == 1 ? true : false) : false ;
            // Falls back to starttime when no countdown has been saved.
            timing = GetTiming();

            start = System.DateTime.Now;
        }
    }

    void OnApplicationQuit()
    {
        // Same bookkeeping as a pause, so the final session still counts toward RunTime.
        RunTime += (int)(DateTime.Now - start).TotalMinutes;

        SetTiming(timing);
    }

    /// <summary>
    /// 发起支付
    /// </summary>
    /// <param name="money"></param>
    /// <param name="verification"></param>
    /// <param name="payCallBack"></param>
    public void Call_Pay(string money, string verification, AndroidSDKGameEvent<string> payCallBack)
    {
        // A null callback keeps the previous PayEvent, so the result goes to whichever caller
        // registered last.
        if (payCallBack != null)
        {
            PayEvent = payCallBack;
        }
      

        // Every Java call fetches the current activity again and invokes a method on it by name.
        // The calls below repeat this pattern.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("Pay", money, verification);
       
    }

    void CAll_Login()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("Login");
    }

    public void CAll_AppQuit()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("AppQuit");
    }

    public void CAll_ShowBannerAd()
    {
        // Does nothing until the parameters have set BANNER to "1".
        if (BANNER.Equals("1"))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call("ShowBannerAd");
        }

    }

    public void CAll_DestroyBannerAd()
    {
        if (BANNER.Equals("1"))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call("DestroyBannerAd");
        }

    }


    public void CAll_ShowInterstitialAd(AndroidSDKGameEvent<bool> interstitialAdByCallBack)
    {

        if (INTERSTITIAL.Equals("1"))
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");



            // With no callback the activity receives "0". With a callback, the callback is stored
            // first and the activity receives "1".
            if (interstitialAdByCallBack == null)
            {
                if (INTERSTITIAL.Equals("1"))
                {
                    activity.Call("ShowInterstitialAd", "0");
                }
            }
            else
            {
                if (INTERSTITIAL.Equals("1"))
                {
                    onAdByCallBack = interstitialAdByCallBack;
                    activity.Call("ShowInterstitialAd", "1");
                }
                else
                {
                    OnInterstitialAdClick("0");
                }
            }


        }
        else if (interstitialAdByCallBack != null)
        {
            // No ad is shown while the switch is off, so the caller is told at once.
            interstitialAdByCallBack(false);
        }

    }

    public void CAll_ShowVideoAd(AndroidSDKGameEvent<bool> videoAdByCallBack)
    {
        // When VIDEO is not "1", the method returns without storing or invoking the callback.
        if (VIDEO.Equals("1"))
        {


            if (videoAdByCallBack != null)
            {
                // A null argument keeps the previous callback.
                onVideoAdCallBack = videoAdByCallBack;
            }

            
            if (VIDEO.Equals("1"))
            {
                // When no video is marked as loaded, the callback gets false at once through
                // OnVideoAdCallBack, and Time.timeScale is reset to 1.
                if (videoLoadAd)
                {
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");

                    activity.Call("ShowVideoAd");
                }
                else
                {
                   OnVideoAdCallBack("0");
                }
            }
           
           
        }

    }

    void Call_InitVideoAd()
    {
        // Requests a video load only while none is marked as loaded.
        if (VIDEO.Equals("1") && !videoLoadAd)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");

            activity.Call("InitVideoAd");
        }
    }


    public void ShowToast(string text)
    {

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        activity.Call("ShowToast", text);


    }

    /// <summary>
    /// Quits the Unity application. The argument is not read.
    /// </summary>
    public void AppQuit(string str)
    {
        Application.Quit();
    }


    /// <summary>
    /// Passes the result string unchanged to PayEvent, which stays registered afterwards.
    /// </summary>
    public void PayCallBack(string succ)
    {
        if (PayEvent != null)
        {
            PayEvent(succ);
        }

    }

    public void OnInterstitialAdClick(string click)
    {
        // Sets the engine scale directly, even when no callback waits. This overrides any pause or
        // zoom applied through TimeScale, while that class keeps its own fields.
        Time.timeScale = 1;

        if (onAdByCallBack != null)
        {
            // "1" maps to true. Any other value, null included, maps to false. Clearing the
            // callback afterwards makes it run at most once.
            if ("1".Equals(click))
            {
                onAdByCallBack(true);
            }
            else
            {
                onAdByCallBack(false);
            }
            onAdByCallBack = null;
        }
    }

    public void OnVideoAdCallBack(string show)
    {
        // Resets the engine time scale in the same way as OnInterstitialAdClick. "1" means the
        // video was shown, and the callback is cleared after one call.
        Time.timeScale = 1;

        if (onVideoAdCallBack != null)
        {
            if ("1".Equals(show))
            {
                onVideoAdCallBack(true);
            }
            else
            {
                onVideoAdCallBack(false);
            }
            onVideoAdCallBack = null;
        }
    }

    public void VideoInitSucc(string succ)
    {
        // Ignored while VIDEO is not "1". Otherwise "1" marks a video as loaded and any other
        // value clears the mark.
        if (VIDEO.Equals("1"))
        {
            videoLoadAd = "1".Equals(succ);
        }
    }

    public void Rate(AndroidSDKGameEvent<bool> callback, bool proactive)
    {
        // A proactive call always shows the dialog. Otherwise CommentWhether decides, and when it
        // refuses, an interstitial is requested with no callback instead.
        if ((!proactive) && (!CommentWhether()))
        {
            CAll_ShowInterstitialAd(null);
            return;
        }

        if (IsTranslate())
        {
            zyTools.RateWithTip(RateTitleCN, RateTextCN, RateYesButCN, RateNoButCN, RateSuccButCN);
        }
        else
        {
            zyTools.RateWithTip(RateTitleEN, RateTextEN, RateYesButEN, RateNoButEN, RateSuccButEN);
        }
        // The callback is stored after the dialog request. A null callback keeps the previous one.
        if (callback != null)
        {
            onRateSuccess = callback;
        }
    }

    /// <summary>
    /// Records the rating, and tells the waiting rate callback, if any.
    /// </summary>
    public void RateSuccess()
    {
        // The IsRated setter can only switch the flag on, and it saves the flag either way.
        IsRated = true;
        if (onRateSuccess != null)
        {

            onRateSuccess(true);
            onRateSuccess = null;
        }
    }

    /// <summary>
    /// Returns the whole span in the requested unit. For a span of 1 day 2 hours 15 minutes,
    /// minutes gives 1575 and days gives 1. The order of the two dates does not matter because
    /// Duration() makes the span non-negative.
    /// </summary>
    int TDOA(DateTime starttime, DateTime endtime, _time time)
    {
        System.TimeSpan startSpan = new System.TimeSpan(starttime.Ticks);
        System.TimeSpan endSpan = new System.TimeSpan(endtime.Ticks);

        // Each date's ticks become a TimeSpan so the gap can be subtracted and made absolute. The
        // int casts below drop fractions, so 59.9 minutes gives 59.
        System.TimeSpan ts = startSpan.Subtract(endSpan).Duration();
        switch (time)
        {
            case _time.days: return (int)ts.TotalDays;
            case _time.housrs: return (int)ts.TotalHours;
            case _time.minutes: return (int)ts.TotalMinutes;
            case _time.seconds: return (int)ts.TotalSeconds;
        }

        return -1;
    }

  


    /// <summary>
    /// 判断是否可以获得好评
    /// </summary>
    /// <returns>true 可以 false 不可</returns>
    bool CommentWhether()
    {
        // Example: with TIME_INTERVAL "30" and RateNumber "3", a player whose first launch was 45
        // minutes ago gets true on the first three calls and false afterwards. Each true result
        // also raises rateCountOnDay. Once IsRated is true, the result is always false.
        if (!IsRated)
        {
            int timedifference = TDOA(Convert.ToDateTime(FirstStartTime), System.DateTime.Now, _time.minutes);

            // int.Parse throws on a non-numeric remote value. The same holds for RateNumber below.
            int timeinterval = int.Parse(TIME_INTERVAL);
            if (timedifference != -1)
            {
                Debug.Log("评价获取到timedifference：---" + timedifference);
                Debug.Log("评价获取到：GameDefine.rate_number < int.Parse( GameDefine.RateNumber)---" + rateCountOnDay + "<" + RateNumber);
                Debug.Log("评价获取到：timedifference>=int.Parse(timeinterval)---" + timedifference + ">=" + timeinterval);
                if (rateCountOnDay < int.Parse(RateNumber) && timedifference >= timeinterval)
                {
                    rateCountOnDay += 1;
                    return true;
                }
            }
        }
        Debug.Log("评价不能展示");
        return false;

    }
    /// <summary>
    /// Copies each remote value whose result is not an empty string into the matching static field,
    /// so an empty result keeps the current value. Values stay as strings and are parsed only where
    /// they are used.
    /// </summary>
    void GetParam()
    {
        if (Instance.zyTools.GetParamOf("RateTitleCN")!=string.Empty)
        {
            RateTitleCN = Instance.zyTools.GetParamOf("RateTitleCN");
        }
        if (Instance.zyTools.GetParamOf("RateTextCN") != string.Empty)
        {
            RateTextCN = Instance.zyTools.GetParamOf("RateTextCN");
        }
        if (Instance.zyTools.GetParamOf("RateYesButCN") != string.Empty)
        {
            RateYesButCN = Instance.zyTools.GetParamOf("RateYesButCN");
        }
        if (Instance.zyTools.GetParamOf("RateNoButCN") != string.Empty)
        {
            RateNoButCN = Instance.zyTools.GetParamOf("RateNoButCN");
        }
        if (Instance.zyTools.GetParamOf("RateSuccButCN") != string.Empty)
        {
            RateSuccButCN = Instance.zyTools.GetParamOf("RateSuccButCN");
        }


        if (Instance.zyTools.GetParamOf("RateTitleEN") != string.Empty)
        {
            RateTitleEN = Instance.zyTools.GetParamOf("RateTitleEN");
        }
        if (Instance.zyTools.GetParamOf("RateTextEN") != string.Empty)
        {
            RateTextEN = Instance.zyTools.GetParamOf("RateTextEN");
        }
        if (Instance.zyTools.GetParamOf("RateYesButEN") != string.Empty)
        {
            RateYesButEN = Instance.zyTools.GetParamOf("RateYesButEN");
        }
        if (Instance.zyTools.GetParamOf("RateNoButEN") != string.Empty)
        {
            RateNoButEN = Instance.zyTools.GetParamOf("RateNoButEN");
        }
        if (Instance.zyTools.GetParamOf("RateSuccButEN") != string.Empty)
        {
            RateSuccButEN = Instance.zyTools.GetParamOf("RateSuccButEN");
        }

        if (Instance.zyTools.GetParamOf("TimeInterval") != string.Empty)
        {
            TIME_INTERVAL = Instance.zyTools.GetParamOf("TimeInterval");
        }

        if (Instance.zyTools.GetParamOf("RateNumber") != string.Empty)
        {
            RateNumber = Instance.zyTools.GetParamOf("RateNumber");
        }


        // Remote ad switches. Only "1" turns the matching calls on.
        if (Instance.zyTools.GetParamOf("Banner") != string.Empty)
        {
            BANNER = Instance.zyTools.GetParamOf("Banner");

        }

        if (Instance.zyTools.GetParamOf("Interstitial") != string.Empty)
        {
            INTERSTITIAL = Instance.zyTools.GetParamOf("Interstitial");

        }

        if (Instance.zyTools.GetParamOf("Video") != string.Empty)
        {
            VIDEO = Instance.zyTools.GetParamOf("Video");
        }

        if (Instance.zyTools.GetParamOf("TimeRange") != string.Empty)
        {
            TIME_RANGE = Instance.zyTools.GetParamOf("TimeRange");
        }
    }



    /// <summary>
    /// A null delegate keeps the one already stored.
    /// </summary>
    public void AddParam(AndroidSDKGameEvent addParam)
    {
        if (addParam!=null)
        {
            AddParamCallBack = addParam;
        }
    }

    /// <summary>
    /// Also writes its result into timing, so callers can use either the field or the return value.
    /// </summary>
    int GetTiming()
    {
        if (PlayerPrefs.HasKey("timing"))
        {
            timing = PlayerPrefs.GetInt("timing");
        }
        else
        {
            timing = starttime;
        }
        return timing;
    }

    /// <summary>
    /// Saves timing and if_timing together, so a resume restores both of them.
    /// </summary>
    void SetTiming(int time)
    {
        this.timing = time;
        PlayerPrefs.SetInt("timing", time);
        PlayerPrefs.SetInt("if_timing", if_timing ? 1 : 0);
        PlayerPrefs.Save();
    }

    #region  缓存评价
    /// <summary>
    /// Reads prefer the saved text. Writes take effect only once, on the first launch, and that
    /// first write also starts the countdown through if_timing.
    /// </summary>
    static string FirstStartTime
    {
        get
        {
            if (PlayerPrefs.HasKey("FirstStartTime"))
            {
                Instance.firstStartTime = PlayerPrefs.GetString("FirstStartTime");
            }
            return Instance.firstStartTime;
        }
        set
        {
            if (!PlayerPrefs.HasKey("FirstStartTime"))
            {
                Instance.firstStartTime = value;
                PlayerPrefs.SetString("FirstStartTime", Instance.firstStartTime);
                PlayerPrefs.Save();

                Instance.if_timing = true;

            }
        }
    }

    /// <summary>
    /// Total foreground minutes across all launches. Every write is saved immediately.
    /// </summary>
    static int RunTime
    {
        get
        {
            if (PlayerPrefs.HasKey("RunTime"))
            {
                Instance.runTime = PlayerPrefs.GetInt("RunTime");
            }
            return Instance.runTime;
        }
        set
        {
            Instance.runTime = value;
            PlayerPrefs.SetInt("RunTime", Instance.runTime);
            PlayerPrefs.Save();
        }
    }


    /// <summary>
    /// Saved as a bool's ToString text and read back with bool.Parse.
    /// </summary>
    static bool IsRated
    {
        get
        {
            if (PlayerPrefs.HasKey("IsRated"))
            {
                Instance.isRated = bool.Parse(PlayerPrefs.GetString("IsRated"));
            }
            return Instance.isRated;
        }
        set
        {
            // Once true, later writes cannot clear it.
            if (!Instance.isRated)
            {
                Instance.isRated = value;
            }

            PlayerPrefs.SetString("IsRated", Instance.isRated.ToString());
            Debug.Log(Instance.isRated.ToString());
            PlayerPrefs.Save();
        }
    }

    #endregion


    #region  友盟统计
    /// <summary>
    /// Sends the event name, the dictionary converted to a java.util.HashMap, and du. The overloads
    /// below leave out du, and then the map as well.
    /// </summary>
    public void GA_Event(string name, System.Collections.Generic.Dictionary<string, string> dic, int du)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject event_Map = DicToMap(dic);
        activity.Call("GA_Event", name, event_Map, du);
    }

    public void GA_Event(string name, System.Collections.Generic.Dictionary<string, string> dic)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject event_Map = DicToMap(dic);
        activity.Call("GA_Event", name, event_Map);
    }


    public void GA_Event(string name)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        activity.Call("GA_Event", name);
    }

    /// <summary>
    /// A null dictionary returns null, which is then handed to the Java call as it is. Otherwise
    /// every pair is put into a new HashMap.
    /// </summary>
    AndroidJavaObject DicToMap(System.Collections.Generic.Dictionary<string, string> dictionary)
    {

        if (dictionary == null)
        {
            return null;
        }


        AndroidJavaObject Map = new AndroidJavaObject("java.util.HashMap");
        foreach (var kv in dictionary)
        {
            Map.Call<string>("put", kv.Key, kv.Value);
        }

        return Map;
    }
    #endregion


    #region 方法
    ///<summary>
    ///是否点击返回键
    ///</summary>
    public bool ClickBack()
    {
        // True for the frame in which Escape goes down, on any platform. On Android the back key
        // arrives as Escape.
        if (Application.platform.Equals(RuntimePlatform.Android) && Input.GetKeyDown(KeyCode.Escape))
        {
            return true;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            return true;
        }
        return false;
    }

    public bool IsTranslate()
    {
        // Matching on the enum name catches Chinese, ChineseSimplified and ChineseTraditional
        // alike.
        return Application.systemLanguage.ToString().Contains("Chinese");
    }

    /// <summary>
    /// timing, in seconds, shows as minutes and seconds. A value of 125 shows "02:05". The minutes
    /// are not capped at two digits.
    /// </summary>
    public string ShowTime()
    {
        int minutes = timing / 60;
        int seconds = timing % 60;

        string str_minutes =  minutes >= 10 ? minutes.ToString() : "0" + minutes;
        string str_seconds =  seconds >= 10 ? seconds.ToString() : "0" + seconds;

        return str_minutes + ":" + str_seconds;
    }
    

    /// <summary>
    /// Example: with "8-12|20-23", hour 10 and hour 23 pass and hour 13 fails. A malformed piece,
    /// such as one without '-', throws inside the try, and the method returns false.
    /// </summary>
    public bool JudgeTimeRange()
    {
        int hour = System.DateTime.Now.Hour;//小时
        try
        {
            string[] ranges = TIME_RANGE.Split('|');
            for (int i = 0; i < ranges.Length; i++)
            {
                string[] bounds = ranges[i].Split('-');
                if (hour - int.Parse(bounds[0]) >= 0 && hour - int.Parse(bounds[1]) <= 0)
                {
                    return true;

                }
            }
        }
        catch (Exception)
        {
            return false;
        }


        return false;

    }
    #endregion

    /// <summary>
    /// 开始倒计时
    /// </summary>
    public void Update_ThreeMinutes()
    {
        // Each call adds Time.deltaTime, which is scaled, so a paused game does not count down. A
        // step happens once at least a second has gathered. When timing reaches 0, the countdown
        // stops and timing returns to starttime.
        if (if_timing)
        {
            if (timing > 0)
            {
                if (tickElapsed >= 1)
                {
                    timing--;
                    tickElapsed = 0;
                }
                else
                {
                    tickElapsed += Time.deltaTime;
                }
            }
            else
            {
                if_timing = false;
                timing = starttime;
            }
        }
    }


    /// <summary>
    /// Set by BannerSuccessShow. While it is false, Update_BannerIsShow keeps requesting the
    /// banner.
    /// </summary>
    bool banner_succ = false;
    /// <summary>
    /// 开始轮播--超时处理
    /// </summary>
    public void Update_BannerIsShow()
    {
        if (!banner_succ)
        {
            // When the wait has run out, a banner is requested and the wait starts again from
            // bannernexttime.
            if (bannertime <= 0)
            {

                bannertime = bannernexttime;
                Instance.CAll_ShowBannerAd();
            }
            else
            {
                bannertime -= Time.deltaTime;
            }
        }
    }

    public void BannerSuccessShow(string str)
    {
        // Only "1" counts as shown. Any other value resumes the retries.
        banner_succ = "1".Equals(str);
        
    }
    float bannertime, bannernexttime;


    /// <summary>
    /// int.Parse and float.Parse throw on malformed remote values. A throw stops the remaining
    /// assignments. Decimals are read with a dot, whatever the device's culture.
    /// </summary>
    void ZYSDKCALLBACK()
    {
        // Text values are copied as they are. Numeric values further down are parsed before they
        // are assigned.
        if (Instance.zyTools.GetParamOf("RateTitle") != string.Empty)
        {
            GameDefine.RateTitle = Instance.zyTools.GetParamOf("RateTitle");
        }

        if (Instance.zyTools.GetParamOf("RateMessage") != string.Empty)
        {
            GameDefine.RateMessage = Instance.zyTools.GetParamOf("RateMessage");
        }

        if (Instance.zyTools.GetParamOf("RateOkStr") != string.Empty)
        {
            GameDefine.Rateok = Instance.zyTools.GetParamOf("RateOkStr");
        }


        if (Instance.zyTools.GetParamOf("RateCancelStr") != string.Empty)
        {
            GameDefine.RateCancel = Instance.zyTools.GetParamOf("RateCancelStr");
        }

        if (Instance.zyTools.GetParamOf("RateBackStr") != string.Empty)
        {
            GameDefine.RateBackStr = Instance.zyTools.GetParamOf("RateBackStr");
        }

        if (Instance.zyTools.GetParamOf("IsShowbanner") != string.Empty)
        {
            GameDefine.IsShowbanner = int.Parse(Instance.zyTools.GetParamOf("IsShowbanner"));
        }

        if (Instance.zyTools.GetParamOf("Interstitial_Switch") != string.Empty)
        {
            GameDefine.IsShowInterstitial = int.Parse(Instance.zyTools.GetParamOf("Interstitial_Switch"));
        }

        if (Instance.zyTools.GetParamOf("Video_Switch") != string.Empty)
        {
            GameDefine.IsShowVideo = int.Parse(Instance.zyTools.GetParamOf("Video_Switch"));
        }
        
        if (Instance.zyTools.GetParamOf("Video_Count") != string.Empty)
        {
            GameDefine.IsShowVideoCount = int.Parse(Instance.zyTools.GetParamOf("Video_Count"));
        }

        if (Instance.zyTools.GetParamOf("Interstitial_Count") != string.Empty)
        {
            GameDefine.IsShowInterstitialCount = int.Parse(Instance.zyTools.GetParamOf("Interstitial_Count"));
        }

        if (Instance.zyTools.GetParamOf("RateCount") != string.Empty)
        {
            GameDefine.RateCount = int.Parse(Instance.zyTools.GetParamOf("RateCount"));
        }


        if (Instance.zyTools.GetParamOf("AIholeMinSize") != string.Empty)
        {
            GameDefine.AIholeMinSize =float.Parse(Instance.zyTools.GetParamOf("AIholeMinSize"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("AIholeMinSizeMultiple") != string.Empty)
        {
            GameDefine.AIholeMinSizeMultiple = float.Parse(Instance.zyTools.GetParamOf("AIholeMinSizeMultiple"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("AIholeMaxSize") != string.Empty)
        {
            GameDefine.AIholeMaxSize = float.Parse(Instance.zyTools.GetParamOf("AIholeMaxSize"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("AIholeMaxSizeMultiple") != string.Empty)
        {
            GameDefine.AIholeMaxSizeMultiple = float.Parse(Instance.zyTools.GetParamOf("AIholeMaxSizeMultiple"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("HoleGrowRate") != string.Empty)
        {
            GameDefine.HoleGrowRate = float.Parse(Instance.zyTools.GetParamOf("HoleGrowRate"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("HoleSpeedRate") != string.Empty)
        {
            GameDefine.HoleSpeedRate = float.Parse(Instance.zyTools.GetParamOf("HoleSpeedRate"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("PlayerTime") != string.Empty)
        {
            GameDefine.PlayerTime = float.Parse(Instance.zyTools.GetParamOf("PlayerTime"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("Score_Best") != string.Empty)
        {
            GameDefine.Score_Best = float.Parse(Instance.zyTools.GetParamOf("Score_Best"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("Score_Rate") != string.Empty)
        {
            GameDefine.Score_Rate = float.Parse(Instance.zyTools.GetParamOf("Score_Rate"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("PlayerRadius") != string.Empty)
        {
            GameDefine.PlayerRadius = float.Parse(Instance.zyTools.GetParamOf("PlayerRadius"), CultureInfo.InvariantCulture);
        }


        if (Instance.zyTools.GetParamOf("RebornTime") != string.Empty)
        {
            GameDefine.RebornTime = float.Parse(Instance.zyTools.GetParamOf("RebornTime"), CultureInfo.InvariantCulture);
        }


        if (Instance.zyTools.GetParamOf("Reborn") != string.Empty)
        {
            GameDefine.Reborn = int.Parse(Instance.zyTools.GetParamOf("Reborn"));
        }

        // The Countdown parameter feeds GameDefine.REBORN_TIME.
        if (Instance.zyTools.GetParamOf("Countdown") != string.Empty)
        {
            GameDefine.REBORN_TIME = float.Parse(Instance.zyTools.GetParamOf("Countdown"), CultureInfo.InvariantCulture);
        }

        // Numbered pairs R1 to R7 each set a size and a radius.
        if (Instance.zyTools.GetParamOf("R1_size") != string.Empty)
        {
            GameDefine.R1_size = float.Parse(Instance.zyTools.GetParamOf("R1_size"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("R1_radius") != string.Empty)
        {
            GameDefine.R1_radius = float.Parse(Instance.zyTools.GetParamOf("R1_radius"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("R2_size") != string.Empty)
        {
            GameDefine.R2_size = float.Parse(Instance.zyTools.GetParamOf("R2_size"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("R2_radius") != string.Empty)
        {
            GameDefine.R2_radius = float.Parse(Instance.zyTools.GetParamOf("R2_radius"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("R3_size") != string.Empty)
        {
            GameDefine.R3_size = float.Parse(Instance.zyTools.GetParamOf("R3_size"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("R3_radius") != string.Empty)
        {
            GameDefine.R3_radius = float.Parse(Instance.zyTools.GetParamOf("R3_radius"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("R4_size") != string.Empty)
        {
            GameDefine.R4_size = float.Parse(Instance.zyTools.GetParamOf("R4_size"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("R4_radius") != string.Empty)
        {
            GameDefine.R4_radius = float.Parse(Instance.zyTools.GetParamOf("R4_radius"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("R5_size") != string.Empty)
        {
            GameDefine.R5_size = float.Parse(Instance.zyTools.GetParamOf("R5_size"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("R5_radius") != string.Empty)
        {
            GameDefine.R5_radius = float.Parse(Instance.zyTools.GetParamOf("R5_radius"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("R6_size") != string.Empty)
        {
            GameDefine.R6_size = float.Parse(Instance.zyTools.GetParamOf("R6_size"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("R6_radius") != string.Empty)
        {
            GameDefine.R6_radius = float.Parse(Instance.zyTools.GetParamOf("R6_radius"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("R7_size") != string.Empty)
        {
            GameDefine.R7_size = float.Parse(Instance.zyTools.GetParamOf("R7_size"), CultureInfo.InvariantCulture);
        }

        if (Instance.zyTools.GetParamOf("R7_radius") != string.Empty)
        {
            GameDefine.R7_radius = float.Parse(Instance.zyTools.GetParamOf("R7_radius"), CultureInfo.InvariantCulture);
        }
    }
}
