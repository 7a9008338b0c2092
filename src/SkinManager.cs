/*
 * Loads per-car colour schemes from the Text/CarSkinsFile resource into a lazily built singleton,
 * and hands out filtered copies of a car's body and roof colour maps. ACarScheme parses each
 * scheme from key_value pairs joined by '|'.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 车肤管理类
/// </summary>
public class SkinManager
{
    private static SkinManager _instance;

    public static SkinManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Init runs once, on first access to Instance.
                _instance = new SkinManager();
                _instance.Init();
            }
            return _instance;
        }
    }

    private SkinManager()
    {
    }

    private Dictionary<

        int, ACarTexture> CarTextureDict = new Dictionary<int, ACarTexture>();

    private Dictionary<int, ACarScheme> CarSchemeDict = new Dictionary<int, ACarScheme>();

    private void Init()
    {
        TextAsset txtAssets = Resources.Load<TextAsset>("Text/CarSkinsFile");
        // Lines are split on CR and LF with empties removed. A line starting with '#' is skipped,
        // and a repeated ID makes Add throw.
        foreach (var item in txtAssets.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            if (item.IndexOf("#") == 0) continue;
            string[] cols = item.Split(',');
            // Column 0 is the car ID; columns 4 and 5 are the body and roof schemes.
            CarSchemeDict.Add(int.Parse(cols[0]), new ACarScheme(cols[4], cols[5]));
        }
    }
    internal Dictionary<int, int> GetBodyColorIdForId(int id)
    {
        Dictionary<int, int> colorDict = new Dictionary<int, int>();
        foreach (int index in CarSchemeDict[id].bodyColorDict.Keys)
        {
            // Only keys of 0 or more are copied into a new dictionary, so callers can change it
            // freely. An unknown id makes the indexer throw.
            if (index >= 0)
            {
                colorDict.Add(index, CarSchemeDict[id].bodyColorDict[index]);
            }
        }
        return colorDict;
    }

    internal Dictionary<int, int> GetRoofColorIdForId(int id)
    {
        Dictionary<int, int> colorDict = new Dictionary<int, int>();
        foreach (int index in CarSchemeDict[id].roofColorDict.Keys)
        {
            if (index >= 0)
            {
                colorDict.Add(index, CarSchemeDict[id].roofColorDict[index]);
            }
        }
        return colorDict;
    }


}

public class ACarScheme
{
    public Dictionary<int, int> bodyColorDict = new Dictionary<int, int>();
    public Dictionary<int, int> roofColorDict = new Dictionary<int, int>();
    public ACarScheme(string bodyNumbers,string roofNumbers)
    {
        string[] bodyPairs = bodyNumbers.Split('|');
        foreach (var item in bodyPairs)
        {
            // "1_5|2_7" gives keys 1 and 2 with values 5 and 7; a repeated key makes Add throw.
            string[] kv = item.Split('_');
            bodyColorDict.Add(int.Parse(kv[0]), int.Parse(kv[1]));
        }
        string[] roofPairs = roofNumbers.Split('|');
        foreach (var item in roofPairs)
        {
            string[] kv = item.Split('_');
            roofColorDict.Add(int.Parse(kv[0]), int.Parse(kv[1]));
        }
    }
}

public class ACarTexture {
    public Texture2D plicetexture;
    public Texture2D normaltexture;
    public ACarTexture(Texture2D _plicetexture, Texture2D _normaltexture)
    {
        plicetexture = _plicetexture;
        normaltexture = _normaltexture;
    }
}
