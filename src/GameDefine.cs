/*
 * Holds static game settings and helpers shared across the game: layer names, ad switches, thin
 * wrappers over AndroidSDK ad and rating calls, and rating-dialog strings that pick their English
 * or Chinese half through AndroidSDK.Instance.IsTranslate(). It also holds sign-in rewards, combat
 * and scoring values, and a table of hole growth stages. Every value is static and mutable, so any
 * code can change one at runtime and every later reader sees the change. Clearsave removes four
 * saved-run keys from PlayerPrefs.
 */
using System.Collections.Generic;
using Umeng;
using UnityEngine;

/// <summary>
/// 通用游戏数据
/// </summary>
internal class GameDefine
{
    /// <summary>
    /// Unity layer names kept as constants so all callers share one spelling.
    /// </summary>
    internal class Layer
    {
        internal const string DEFAULT = "Default";
        internal const string EATTING = "Eatting";
        internal const string FOOD = "Food";
        internal const string HOLE = "Hole";
    }
    /// <summary>
    /// Ad flags are held as ints: the banner starts at 0, while video and interstitial start at 1.
    /// </summary>
    public static int IsShowVideo = 1;
    public static int IsShowInterstitial = 1;
    public static int IsShowbanner = 0;
    public static int IsShowVideoCount = 4;
    public static int IsShowInterstitialCount = 2;
    //当局游戏中三次请求评价一次
    public static int RateCount = 3;
    /// <summary>
    /// 标题
    /// </summary>
    private static string rateTitle = "RATE US!|喜欢黑洞大作战吗?";
    /// <summary>
    /// This uses the same "English|Chinese" layout as rateTitle, and every rate string below
    /// follows it.
    /// </summary>
    private static string rateMessage = "Please give us a review.|请提出您的意见或建议，评价一下，我们会认真采纳！";
    /// <summary>
    /// 好评1
    /// </summary>
    private static string rateok = "Ok|去评价！";
    /// <summary>
    /// 不好评
    /// </summary>
    internal static string rateCancel = "No|以后再说";
    /// <summary>
    /// 不好评返回的字
    /// </summary>
    private static string rateBackStr = "Thank you for support!|感谢您的支持~比心~";
    internal static bool IsFocus = false;

    internal static string RateTitle
    {
        get
        {
            // Text before the '|' is English, after it Chinese; a value set without '|' makes
            // parts[1] throw when IsTranslate is true.
            string[] parts = rateTitle.Split('|');
            if (!AndroidSDK.Instance.IsTranslate())
                return parts[0];
            else
                return parts[1];
        }
        set
        {
            rateTitle = value;
        }
    }
    /// <summary>
    /// Each getter splits its string again on every read, so a value assigned through the setter
    /// takes effect on the next read, with no cached copy to refresh.
    /// </summary>
    internal static string RateMessage
    {
        get
        {
            string[] parts = rateMessage.Split('|');
            if (!AndroidSDK.Instance.IsTranslate())
                return parts[0];
            else
                return parts[1];
        }
        set
        {
            rateMessage = value;
        }
    }

    internal static string Rateok
    {
        get
        {
            string[] parts = rateok.Split('|');
            if (!AndroidSDK.Instance.IsTranslate())
                return parts[0];
            else
                return parts[1];
        }
        set
        {
            rateok = value;
        }
    }
    internal static string RateCancel
    {
        get
        {
            string[] parts = rateCancel.Split('|');
            if (!AndroidSDK.Instance.IsTranslate())
                return parts[0];
            else
                return parts[1];
        }
        set
        {
            rateCancel = value;
        }
    }
    internal static string RateBackStr
    {

        get
        {
            string[] parts = rateBackStr.Split('|');
            if (!AndroidSDK.Instance.IsTranslate())
                return parts[0];
            else
                return parts[1];
        }
        set
        {
            rateBackStr = value;
        }
    }
    public static void Showbanner()
    {
        AndroidSDK.Instance.CAll_ShowBannerAd();
    }
    public static void HideBanner()
    {
        AndroidSDK.Instance.CAll_DestroyBannerAd();
    }
    public static void ShowInterstitial()
    {
        AndroidSDK.Instance.CAll_ShowInterstitialAd(null);
    }
    public static void ShowVideo()
    {

        AndroidSDK.Instance.CAll_ShowInterstitialAd(null);
    }
    private static void Vido(bool ok)
    {

    }
    private static void ReficerVideo()
    {


    }

    /// <summary>
    /// Asks AndroidSDK to run the rating flow with RateBack as the result callback, passing false
    /// as the second argument.
    /// </summary>
    public static void ResultRate()
    {
        AndroidSDK.Instance.Rate(RateBack, false);
    }
    /// <summary>
    /// Only a successful rating sends the "RateCount" Umeng Analytics event; a failed or declined
    /// result sends nothing.
    /// </summary>
    public static void RateBack(bool isSuccess)
    {
        if (isSuccess)
        {
            Umeng.Analytics.Event("RateCount");
        }
    }
    /// <summary>
    /// Deletes only the four saved-run keys (time, level, score, size) and leaves every other
    /// PlayerPrefs key untouched.
    /// </summary>
    public static void Clearsave()
    {
        PlayerPrefs.DeleteKey("Save_Time");
        PlayerPrefs.DeleteKey("Save_LV");
        PlayerPrefs.DeleteKey("Save_Score");
        PlayerPrefs.DeleteKey("Save_Size");
    }

    /// <summary>
    /// Maps keys 1 to 6 to reward values, rising from 40 at key 1 to 250 at key 6. A key outside
    /// 1–6 has no entry, so the indexer throws KeyNotFoundException and TryGetValue returns false.
    /// </summary>
    internal static Dictionary<int, int> SignConfig = new Dictionary<int, int>() {
                { 1, 40},
                { 2,60},
                {3,100},
                {4,150},
                {5,200},
                {6,250},
            };
    internal static int ComboForwardSecond = 2;
    internal static int ComboBackSecond = 10;
    internal static int Car_PayCountRate = 1;
    internal static int Corlor_PayCountRate = 1;
    internal static float Damage_Impulse = 15;
    internal static int DAMAGE_POINT = 50;
    internal static int HEAL_POINT = 25;
    internal static float Score_Probe_Size = 1.5f;
    internal static int PLAYER_MAX_HP = 100;
    internal static int ENEMY_MAX_HP = 60;
    /// <summary>
    /// These are the size thresholds and radii of seven growth stages. Sizes climb from 12 to
    /// 64000, while radii go 2, 3, 4 and then double at each stage up to 64.
    /// </summary>
    internal static float R1_size = 12f;
    internal static float R1_radius = 2f;
    internal static float R2_size = 15f;
    internal static float R2_radius = 3f;
    internal static float R3_size = 380f;
    internal static float R3_radius = 4f;
    internal static float R4_size = 400f;
    internal static float R4_radius = 8f;
    internal static float R5_size = 2400f;
    internal static float R5_radius = 16f;
    internal static float R6_size = 12800f;
    internal static float R6_radius = 32f;
    internal static float R7_size = 64000f;
    internal static float R7_radius = 64f;

    /// <summary>
    /// An immutable size and radius pair: the constructor alone sets the fields, and the properties
    /// only read them.
    /// </summary>
    public struct HoleGrowConfigs
    {
        private float size;
        private float radius;
        public HoleGrowConfigs(float _size, float _radius)
        {
            size = _size;
            radius = _radius;
        }
        public float Size { get { return size; } }
        public float Radius { get { return radius; } }
    }
    /// <summary>
    /// Static field initializers run in textual order, so this array is built after the R fields
    /// and captures their declared values; placed above them, it would capture zeros. Because the
    /// struct is a value type, each entry holds copies, so later changes to R1_size and the rest do
    /// not reach this table. Stages are indexed 0 to 6.
    /// </summary>
    internal static HoleGrowConfigs[] HOLE_GROW_CONFIG = {
        new HoleGrowConfigs(R1_size, R1_radius), new HoleGrowConfigs(R2_size, R2_radius),
        new HoleGrowConfigs(R3_size, R3_radius), new HoleGrowConfigs(R4_size, R4_radius),
        new HoleGrowConfigs(R5_size, R5_radius), new HoleGrowConfigs(R6_size, R6_radius),
        new HoleGrowConfigs(R7_size, R7_radius)
    };
    /// <summary>
    /// A multiplier of 3, kept as a float like the other tuning values around it.
    /// </summary>
    internal static float ENEMY_SPAWN_AHEAD_RATE = 3f;
    /// <summary>
    /// 机器人黑洞最小体积
    /// </summary>
    public static float AIholeMinSize = 2f;
    /// <summary>
    /// 机器人最小体积倍数，比值随时间增加
    /// </summary>
    public static float AIholeMinSizeMultiple = 1f;
    /// <summary>
    /// 机器人黑洞最大体积
    /// </summary>
    public static float AIholeMaxSize = 100;
    /// <summary>
    /// 机器人最大体积倍数，比值随时间增加
    /// </summary>
    public static float AIholeMaxSizeMultiple = 50f;
    /// <summary>
    /// 黑洞增长速度
    /// </summary>
    internal static float HoleGrowRate = 0.6f;
    /// <summary>
    /// 黑洞速度增长
    /// </summary>
    internal static float HoleSpeedRate = 1.75f;
    /// <summary>
    /// 游戏时间
    /// </summary>
    internal static float PlayerTime = 180f;
    internal static float Score_Best = 0.25f;
    internal static float Score_Rate = 0.05f;
    internal static float PlayerRadius = 1.5f;
    internal static float RebornTime = 60f;
    internal static int Reborn = 1;
    internal static float REBORN_TIME = 5f;
    static AndroidSDKGameEvent<bool> ae;

}
