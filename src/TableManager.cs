/*
 * Loads text-based config tables into rows keyed by ID. TableManager.Load must run before Instance
 * is used, since Instance stays null until then. The constructor reads the Car and Marker tables
 * through LoadTabel, which turns every non-comment line into a HoleTable or MarkerTable. Each row
 * instantiates its model once at load and keeps it hidden under a shared root object, where it
 * serves as a template for copies.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;


/// <summary>
/// 表配置数据抽象
/// </summary>
public abstract class ATableBase
{
    protected int _ID;
    protected ATableBase() { }
    public int ID { get { return _ID; } }
}
/// <summary>
/// 车配置
/// </summary>
public class HoleTable : ATableBase
{
    static GameObject root;
    GameObject model;

    public HoleTable(string config)
    {
        // Column 0 is the ID and column 1 a prefab name under Prefab/. The loaded prefab is copied
        // once and hidden.
        string[] values = config.Split(',');
        _ID = int.Parse(values[0]);
        GameObject car = Resources.Load<GameObject>("Prefab/" + values[1]);
        model = GameObject.Instantiate(car, Root.transform);
        model.SetActive(false);


    }

    public static GameObject Root
    {
        get
        {
            // The root is created on first use and shared by all rows of this type.
            if (root == null)
            {
                root = new GameObject("CarTable");
            }
            return root;
        }
    }

    public GameObject Model
    {
        get
        {
            return model;
        }
    }
}
/// <summary>
/// 箭头提示配置
/// </summary>
public class MarkerTable : ATableBase
{
    static GameObject root;
    GameObject model;

    public MarkerTable(string config)
    {
        string[] values = config.Split(',');
        _ID = int.Parse(values[0]);
        // Marker rows take their prefab name from column 2, under UI/.
        GameObject prefab = Resources.Load<GameObject>("UI/" + values[2]);
        model = GameObject.Instantiate(prefab, Root.transform);
        model.SetActive(false);


    }

    public static GameObject Root
    {
        get
        {
            if (root == null)
            {
                root = new GameObject("CarTable");
            }
            return root;
        }
    }

    public GameObject Model
    {
        get
        {
            return model;
        }
    }
}
/// <summary>
/// 表管理类
/// </summary>
class TableManager
{
    static TableManager instance;
    private TableManager()
    {
        // Both tables are read once, when Load first creates the instance.
        tableDict.Add(Tables.Car, LoadTabel(Tables.Car));
        tableDict.Add(Tables.Marker, LoadTabel(Tables.Marker));
    }


    Dictionary<Tables, Dictionary<int, ATableBase>> tableDict = new Dictionary<Tables, Dictionary<int, ATableBase>>();
    public int[] GetTableIDs(Tables table)
    {
        List<int> keys = new List<int>();

        if (tableDict.ContainsKey(table))
        {
            // Returns a new array; an unknown table gives an empty one.
            keys.AddRange(tableDict[table].Keys);
        }

        return keys.ToArray();
    }

    public ATableBase GetTableItem(Tables table, int ID)
    {
        ATableBase tableItem = null;
        // Returns null when the table or the ID is missing.
        if (tableDict.ContainsKey(table) && tableDict[table].ContainsKey(ID))
        {
            tableItem = tableDict[table][ID];
        }
        return tableItem;
    }
    public static TableManager Instance { get { return instance; } }

    public static void Load()
    {
        if (instance == null)
        {
            instance = new TableManager();
        }
    }
    private string GetPath(Tables table)
    {
        switch (table)
        {
            case Tables.Car:
                return "Text/CarsFile";
            case Tables.Marker:
                return "Text/CarsFile";
            default:
                return string.Empty;
        }
    }
    private Dictionary<int, ATableBase> LoadTabel(Tables table)
    {
        Dictionary<int, ATableBase> rows = new Dictionary<int, ATableBase>();

        TextAsset txtAssets = Resources.Load<TextAsset>(GetPath(table));

        // Blank lines are dropped by the split, lines starting with '#' are skipped, and for a
        // repeated ID the first row is kept.
        string[] lines = txtAssets.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (var item in lines)
        {
            if (item.IndexOf("#") == 0) continue;
            ATableBase row = LoadConfig(table, item);
            if (row != null && !rows.ContainsKey(row.ID))
            {
                rows.Add(row.ID, row);
            }

        }

        return rows;
    }
    private ATableBase LoadConfig(Tables table, string config)
    {
        switch (table)
        {
            case Tables.Car:
                return new HoleTable(config);
            case Tables.Marker:
                return new MarkerTable(config);
            default:
                // Other tables yield null, which LoadTabel skips.
                return null;
        }
    }

}
