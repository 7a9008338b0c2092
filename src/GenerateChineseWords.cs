/*
 * Returns one random name from a comma-separated TextAsset, taking Name/ENName or Name/CNName by
 * AndroidSDK.Instance.IsTranslate().
 */
using UnityEngine;

public class GenerateChineseWords
{

    public static string GenerateChineseWord()
    {
        string ch = ((TextAsset)(Resources.Load("Name/CNName"))).text;
        string en = ((TextAsset)(Resources.Load("Name/ENName"))).text;
        string[] names;
        if (!AndroidSDK.Instance.IsTranslate())
        {
            names = en.Split(',');
        }
        else
        {
            names = ch.Split(',');
        }
        Debug.Log(names.Length);
        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // Length-1.
        return names[UnityEngine.Random.Range(0, names.Length)];
    }
}
