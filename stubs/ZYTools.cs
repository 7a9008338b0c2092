// Stand-in for the ZYTools SDK (online parameters, rate dialog, ads init): online parameters are
// read from a local key=value file named by the environment variable GAME_PARAMS_FILE and
// delivered a frame later through kOnGetParamBack, or kOnGetParamError when there is no file; the
// rate dialog is printed and answered a frame later through kOnRateBlock as a player who rates.
// Written from what src/AndroidSDK.cs calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ZYTools : MonoBehaviour
{
    /// <summary>The environment variable that names the parameter file.</summary>
    const string ParamsFileVariable = "GAME_PARAMS_FILE";

    public event Action<string> kOnGetParamBack;
    public event Action<string> kOnGetParamError;
    public event Action kOnRateBlock;

    readonly Dictionary<string, string> parameters = new Dictionary<string, string>();

    /// <summary>Starts fetching the online parameters; the answer comes a frame later.</summary>
    public void Init(string key, string platform, string channel)
    {
        Debug.Log("zytools: init " + key + " " + platform);
        StartCoroutine(DeliverParams());
    }

    public void InitAdsdk() { Debug.Log("zytools: init ads"); }

    /// <summary>The value of an online parameter, or string.Empty when it has none.</summary>
    public string GetParamOf(string key)
    {
        return key != null && parameters.TryGetValue(key, out string value) ? value : string.Empty;
    }

    public void RateWithTip(string title, string text, string yes, string no, string thanks)
    {
        Debug.Log("zytools: rate dialog \"" + title + "\" \"" + text.TrimEnd('\n') + "\" [" + yes + "] [" + no + "]");
        StartCoroutine(AnswerRate(thanks));
    }

    static IEnumerator NextFrame()
    {
        int frame = Time.frameCount;
        while (Time.frameCount <= frame) yield return null;
    }

    IEnumerator DeliverParams()
    {
        yield return NextFrame();
        string file = Environment.GetEnvironmentVariable(ParamsFileVariable);
        if (string.IsNullOrEmpty(file) || !File.Exists(file))
        {
            string error = string.IsNullOrEmpty(file) ? ParamsFileVariable + " is not set" : "no file " + file;
            Debug.Log("zytools: online parameters failed: " + error);
            if (kOnGetParamError != null) kOnGetParamError(error);
            yield break;
        }
        string content = File.ReadAllText(file);
        parameters.Clear();
        foreach (string raw in content.Split('\n'))
        {
            string line = raw.Trim();
            int eq = line.IndexOf('=');
            if (line.Length == 0 || line.StartsWith("#") || eq <= 0) continue;
            parameters[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
        }
        Debug.Log("zytools: online parameters loaded from " + file + " (" + parameters.Count + ")");
        if (kOnGetParamBack != null) kOnGetParamBack(content);
    }

    IEnumerator AnswerRate(string thanks)
    {
        yield return NextFrame();
        Debug.Log("zytools: the player rates: " + thanks);
        if (kOnRateBlock != null) kOnRateBlock();
    }
}
