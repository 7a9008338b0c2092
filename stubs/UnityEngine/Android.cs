// Stand-in for Unity's Java bridge (AndroidJavaClass, AndroidJavaObject): the Android activity of
// the device. Each call is printed on the player log as what the device would do; ads answer the
// AndroidSDK object through SendMessage as closed without a click, or as clicked when the setting
// GAME_AD_CLICK=1 says the player taps them; AppQuit quits. A
// java.util.HashMap keeps what is put in it. Written from what src/AndroidSDK.cs calls.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        readonly Dictionary<string, string> map = new Dictionary<string, string>();

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) { Call<object>(methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            if (className == "java.util.HashMap") return MapCall<ReturnType>(methodName, args);
            if (className == ActivityClass) ActivityCall(methodName, args);
            else Debug.Log("android: " + className + "." + methodName + Arguments(args));
            return default(ReturnType);
        }

        public override string ToString()
        {
            if (className != "java.util.HashMap") return className;
            var sb = new StringBuilder("{");
            foreach (var pair in map) sb.Append(sb.Length > 1 ? ", " : "").Append(pair.Key).Append('=').Append(pair.Value);
            return sb.Append('}').ToString();
        }

        ReturnType MapCall<ReturnType>(string methodName, object[] args)
        {
            string previous = null;
            if (methodName == "put")
            {
                string key = args[0]?.ToString();
                map.TryGetValue(key, out previous);
                map[key] = args[1]?.ToString();
            }
            return previous is ReturnType r ? r : default(ReturnType);
        }

        internal const string ActivityClass = "com.unity3d.player.UnityPlayerActivity";

        static void ActivityCall(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "ShowToast":
                    Debug.Log("android: toast " + args[0]);
                    break;
                case "ShowInterstitialAd":
                    ShowAd(methodName, "OnInterstitialAdClick");
                    break;
                case "ShowVideoAd":
                    ShowAd(methodName, "OnVideoAdCallBack");
                    break;
                case "AppQuit":
                    Debug.Log("android: AppQuit");
                    Application.Quit();
                    break;
                default:
                    Debug.Log("android: " + methodName + Arguments(args));
                    break;
            }
        }

        /// <summary>An ad the player taps when the setting GAME_AD_CLICK is 1, else closes without a click.</summary>
        static void ShowAd(string methodName, string answer)
        {
            bool clicked = System.Environment.GetEnvironmentVariable("GAME_AD_CLICK") == "1";
            Debug.Log("android: " + methodName + (clicked ? " (clicked)" : " (closed without a click)"));
            Answer(answer, clicked ? "1" : "0");
        }

        /// <summary>The device answers the game as Unity's native side does: SendMessage to the AndroidSDK object.</summary>
        static void Answer(string methodName, string value)
        {
            GameObject sdk = GameObject.Find("AndroidSDK");
            if (sdk != null) sdk.SendMessage(methodName, value);
        }

        static string Arguments(object[] args)
        {
            var sb = new StringBuilder();
            if (args != null) foreach (object a in args) sb.Append(' ').Append(a == null ? "null" : a.ToString());
            return sb.ToString();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string name;

        public AndroidJavaClass(string className) : base(className) { name = className; }

        /// <summary>UnityPlayer.currentActivity is the activity stand-in.</summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (name == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (FieldType)(object)new AndroidJavaObject(ActivityClass);
            Debug.Log("android: " + name + "." + fieldName);
            return default(FieldType);
        }
    }
}
