using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// Lazily created singleton that holds the unlock state of each car and its colours. It is created
/// on first access to Instance.
/// </summary>
public class PropertyManager
{
    private static PropertyManager _instance;
    public static PropertyManager Instance { get { if (_instance == null) _instance = new PropertyManager(); return _instance; } }

    /// <summary>
    /// Per-car record: the car's own unlock state, plus body and roof colours keyed by colour
    /// index.
    /// </summary>
    private class AUnlockInfo
    {
        public ACar car;
        public Dictionary<int, AColor> bodycolors = new Dictionary<int, AColor>();
        public Dictionary<int, AColor> roofcolors = new Dictionary<int, AColor>();
    }
    /// <summary>
    /// Keyed by car id. Every accessor below indexes this directly, so an unknown id throws
    /// KeyNotFoundException rather than returning null or false.
    /// </summary>
    private Dictionary<int, AUnlockInfo> AllCarinfo = new Dictionary<int, AUnlockInfo>();

    public PropertyManager()
    {
        TextInit();
    }
    /// <summary>
    /// Counts the cars whose IsGet() is true, and returns 0 when no cars are registered. Every
    /// entry must hold a non-null car.
    /// </summary>
    public int GetUnlockCarCount()
    {
        int count = 0;
        foreach (int id in AllCarinfo.Keys)
        {
            if (AllCarinfo[id].car.IsGet())
            {
                count++;
            }
        }
        return count;
    }
    private void TextInit()
    {
        TextAsset txtAssets = Resources.Load<TextAsset>("Text/CarSkinsFile");
        foreach (var item in txtAssets.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            if (item.IndexOf("#") == 0) continue;
            string[] cols = item.Split(',');
            int id = int.Parse(cols[0]);
            AUnlockInfo info = new AUnlockInfo();
            info.car = new ACar(cols[1], id);
            string[] bodys = cols[2].Split(';');
            for (int i = 0; i < bodys.Length; i++) info.bodycolors.Add(i, new AColor(id, i, bodys[i]));
            string[] roofs = cols[3].Split(';');
            for (int i = 0; i < roofs.Length; i++) info.roofcolors.Add(i, new AColor(id, i, roofs[i]));
            AllCarinfo.Add(id, info);
        }
    }

    /************************************通用接口*****************************************/

    /// <summary>
    /// 解锁 _carid 车辆
    /// </summary>
    /// <param name="_carid"></param>
    public void UnlockCarOnce(int _carid)
    {
        // Throws KeyNotFoundException if _carid is not registered. The colour methods below do the
        // same for an unknown index.
        AllCarinfo[_carid].car.UnlockingOnce();
    }
    /// <summary>
    /// 解锁 _carid 车辆的 index号车身颜色
    /// </summary>
    /// <param name="_carid"></param>
    /// <param name="index"></param>
    public void UnlockBodyColorOnce(int _carid, int index)
    {
        AllCarinfo[_carid].bodycolors[index].UnlockingOnce();
    }
    /// <summary>
    /// 解锁 _carid 车辆的 index号车顶颜色
    /// </summary>
    /// <param name="_carid"></param>
    /// <param name="index"></param>
    public void UnlockRoofColorOnce(int _carid, int index)
    {
        AllCarinfo[_carid].roofcolors[index].UnlockingOnce();
    }

    /// <summary>
    /// 获得车辆 CarId 的解锁情况
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public ACar GetCarInfo(int id)
    {
        return AllCarinfo[id].car;
    }
    /// <summary>
    /// 获得 CarId 车辆的 index 号车身颜色的解锁情况
    /// </summary>
    /// <param name="id"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public AColor GetBodyColorInfo(int id, int index)
    {
        return AllCarinfo[id].bodycolors[index];
    }
    /// <summary>
    /// 获得 CarId 车辆的 index 号车顶颜色的解锁情况
    /// </summary>
    /// <param name="id"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public AColor GetRoofColorInfo(int id, int index)
    {
        return AllCarinfo[id].roofcolors[index];
    }

    /// <summary>
    /// 查询 CarId 车辆的解锁情况
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsGetThisCar(int id)
    {
        // Same result as returning IsGet() directly.
        if (AllCarinfo[id].car.IsGet())
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 查询 CarId 车辆的 index 号车身颜色的解锁情况
    /// </summary>
    /// <param name="id"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool IsGetBodyColor(int id, int index)
    {
        if (AllCarinfo[id].bodycolors[index].IsGet())
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 查询 CarId 车辆的 index 号车顶颜色的解锁情况
    /// </summary>
    /// <param name="id"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public bool IsGetRoofColor(int id, int index)
    {
        if (AllCarinfo[id].roofcolors[index].IsGet())
        {
            return true;
        }
        return false;
    }
}
