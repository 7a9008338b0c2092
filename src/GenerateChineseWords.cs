using UnityEngine;

public class GenerateChineseWords
{

    public static string GenerateChineseWord()
    {
        string s= string.Empty;
        // Both name files are loaded every call; each holds comma-separated names and a missing
        // file throws here.
        string ch = ((TextAsset)(Resources.Load("Name/CNName"))).text;
        string en = ((TextAsset)(Resources.Load("Name/ENName"))).text;
        string[] array;
        if (!AndroidSDK.Instance.IsTranslate())
        {
            array = en.Split(',');
        }
        else
        {
            array = ch.Split(',');
        }
        Debug.Log(array.Length);
        // Random.Range with ints excludes the upper bound, so any index up to Length - 1 can be
        // picked.
        s = array[UnityEngine.Random.Range(0, array.Length)];
        return s;
    }
}
