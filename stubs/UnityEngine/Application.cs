// Stand-in for Unity's Application, Screen, SystemInfo, Debug, PlayerPrefs, Resources and
// TextAsset: the device is an Android phone played on this machine, saved preferences are a file in the folder named by
// GAME_DATA_DIR, and resources are files beside the program. Written from what src/ calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { Android }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub, whatever machine runs it; Unity reports the platform the
        /// player actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>From the machine's culture: LANG=zh_CN.UTF-8 gives Chinese.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? CultureInfo.CurrentUICulture.Name;
                if (lang.StartsWith("zh", StringComparison.OrdinalIgnoreCase))
                    return lang.Contains("TW") || lang.Contains("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                // Every language other than Chinese gives English here, unlike Unity, which
                // reports the device's own language.
                return SystemLanguage.English;
            }
        }

        public static string persistentDataPath
        {
            get { return Folder("GAME_DATA_DIR", Path.Combine(AppContext.BaseDirectory, "data")); }
        }

        public static string temporaryCachePath
        {
            get { return Folder("GAME_CACHE_DIR", Path.Combine(persistentDataPath, "cache")); }
        }

        static string Folder(string variable, string fallback)
        {
            string path = Environment.GetEnvironmentVariable(variable);
            if (string.IsNullOrEmpty(path)) path = fallback;
            Directory.CreateDirectory(path);
            return path;
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Only logs and sets PlayerLoop.quit here; Unity's Quit shuts down the running player.
            PlayerLoop.quit = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 portrait size in this stub, where Unity gives the current screen's
        /// size in pixels.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A fixed name in this stub; Unity gives the device's model.
        /// </summary>
        public static string deviceModel { get { return "Stand-in device"; } }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error, where Unity writes to its console and player log.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
        internal static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
        internal static void LogException(Exception e) { Console.Error.WriteLine("exception: " + e); }
    }

    /// <summary>Preferences kept in one file, PlayerPrefs.txt, under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static bool dirty;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                }
                return values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            dirty = true;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string s) ? s : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) dirty = true; }
        public static void DeleteAll() { Values.Clear(); dirty = true; }

        public static void Save()
        {
            dirty = true;
            Flush();
        }

        internal static void Flush()
        {
            if (!dirty) return;
            dirty = false;
            var sb = new StringBuilder();
            foreach (var pair in Values) sb.Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString());
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        internal TextAsset(string text) { this.text = text; }
    }

    /// <summary>Text assets are Resources/PATH.txt beside the program; prefabs are what the start registers.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) { assets[path] = asset; }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (File.Exists(file))
            {
                var text = new TextAsset(File.ReadAllText(file));
                text.name = Path.GetFileName(path);
                return text;
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }
}
