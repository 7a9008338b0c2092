using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池基类：用完的对象放回池中，再次创建时优先复用，不再重新生成
/// </summary>
/// <typeparam name="T">池中管理的对象类型</typeparam>
abstract class AObjectManager<T> where T : Object
{
    /// <summary>
    /// 正在使用中的对象，按创建顺序排列
    /// </summary>
    internal List<T> inUse = new List<T>();

    /// <summary>
    /// 空闲的对象，等待被复用
    /// </summary>
    protected Queue<T> pool = new Queue<T>();

    /// <summary>
    /// 池中没有空闲对象时，生成一个新对象
    /// </summary>
    protected abstract T CreatNew();

    /// <summary>
    /// 对象被取出使用时调用
    /// </summary>
    protected abstract void OnCreatObject(T obj);

    /// <summary>
    /// 对象被放回池中时调用
    /// </summary>
    protected abstract void OnDestoryObject(T obj);

    /// <summary>
    /// 取出一个对象：有空闲的就复用，没有就生成新的
    /// </summary>
    /// <returns>The creat.</returns>
    internal T Creat()
    {
        T obj = null;
        // A pooled object that was destroyed from outside (for example with its old parent) is
        // dropped instead of reused.
        while (obj == null && pool.Count > 0)
        {
            obj = pool.Dequeue();
        }
        if (obj == null)
        {
            obj = CreatNew();
        }
        inUse.Add(obj);
        OnCreatObject(obj);
        return obj;
    }

    /// <summary>
    /// 回收对象，放回池中
    /// </summary>
    /// <param name="obj">Object.</param>
    internal void Destory(T obj)
    {
        // Only an object in use goes back, so destroying the same object twice cannot put it in
        // the pool twice.
        if (inUse.Remove(obj))
        {
            OnDestoryObject(obj);
            pool.Enqueue(obj);
        }
    }
}
