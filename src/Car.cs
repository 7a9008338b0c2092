/*
 * Models unlockable cars and car skins. Each one parses an unlock rule string of the form
 * type|target|extra, keeps its progress in currentCount and stores that progress in PlayerPrefs.
 * UnlockingOnce raises the optional callback and then adds one to the saved count. IsGet in the
 * shared base compares the count with the target. Cars and skins use different keys, so their
 * progress is stored apart.
 */
using System;
using UnityEngine;

/// <summary>
/// 汽车类 所有可以使用车皮的钥匙类的父类
/// </summary>
public class ACar : AProperty
{
    internal int carId;//车辆ID
    internal GameEvent OnUnlockOnce;//事件
    internal int goldCount;//所需金币
    public ACar(string unlockCondition, int _id)
    {
        // Fields are split on '|': for "GoldCount|1|500" the type is GoldCount, the target 1 and
        // the price 500. The third field is read only for GoldCount.
        string[] conditons = unlockCondition.Split('|');
        unlockType = (UnlockType)Enum.Parse(typeof(UnlockType), conditons[0]);
        targetCount = int.Parse(conditons[1]);
        if (unlockType == UnlockType.GoldCount)
        {
            goldCount = int.Parse(conditons[2]);
        }
        carId = _id;
        // Saved progress is loaded at construction, so IsGet is correct before any unlock happens.
        currentCount = SaveUnlock;
    }

    /// <summary>
    /// 保存汽车解锁状态
    /// </summary>
    internal int SaveUnlock
    {
        get
        {
            // Reading also refreshes currentCount; a car with nothing saved reads as 0.
            currentCount = PlayerPrefs.GetInt("Unlock" + carId, 0);
            return currentCount;
        }
        set
        {
            // The setter rereads storage, and writes and saves only when the value has changed.
            currentCount = SaveUnlock;
            if (currentCount != value)
            {
                PlayerPrefs.SetInt("Unlock" + carId, value);
                PlayerPrefs.Save();
                currentCount = value;
            }
        }
    }

    public override void UnlockingOnce()
    {
        if (OnUnlockOnce != null)
        {
            OnUnlockOnce();
        }

        // Reads the stored count and writes it back plus one, after the callback above has run.
        SaveUnlock++;


    }

    internal UnlockType GetUnlockType
    {
        get
        {
            return this.unlockType;
        }
    }
}
/// <summary>
/// 车肤类
/// </summary>
public class AColor : AProperty
{
    internal int carId;//车辆ID
    internal int indexid;//车肤ID
    internal int UnlockDiamond;//所需钻石数量

    internal GameEvent OnUnlockOnce;//回调

    public AColor(int _carid, int index, string unlockCondition)
    {
        indexid = index;
        string[] conditons = unlockCondition.Split('|');

        carId = _carid;
        targetCount = int.Parse(conditons[1]);
        unlockType = (UnlockType)Enum.Parse(typeof(UnlockType), conditons[0]);
        if (unlockType == UnlockType.GoldCount)
        {
            UnlockDiamond = int.Parse(conditons[2]);
        }
        currentCount = SaveUnlock;
    }

    internal int SaveUnlock
    {
        get
        {
            // The key joins the car and skin IDs: car 3, skin 2 gives "Unlock3:2", which is
            // separate from the car's own "Unlock3".
            currentCount = PlayerPrefs.GetInt("Unlock" + carId + ":" + indexid, 0);


            return currentCount;
        }
        set
        {
            currentCount = SaveUnlock;
            if (currentCount != value)
            {
                PlayerPrefs.SetInt("Unlock" + carId + ":" + indexid, value);
                PlayerPrefs.Save();
                currentCount = value;
            }
        }
    }

    public override void UnlockingOnce()
    {
        if (OnUnlockOnce != null)
        {
            OnUnlockOnce();
        }

        SaveUnlock++;


    }

    internal UnlockType GetUnlockType
    {
        get
        {
            return this.unlockType;
        }
    }
}
/// <summary>
/// 属性类
/// </summary>
public abstract class AProperty
{
    internal int currentCount;//当前值
    internal int targetCount;//目标值

    protected UnlockType unlockType;

    protected AProperty()
    {
    }
    public virtual void UnlockingOnce() { currentCount++; }
    /// <summary>
    /// 检查属性是否已经获得
    /// </summary>
    /// <returns></returns>
    public virtual bool IsGet()
    {
        // A rule of type None counts as owned whatever the count is.
        if (currentCount >= targetCount || unlockType == UnlockType.None)
        {
            return true;
        }

        return false;
    }

}
