using UnityEngine;
/// <summary>
/// 道具基类
/// </summary>
abstract class AItem : AEntity
{
    protected GameEvent OnCreatCallBack;

    internal int id;

    bool actived = true;

    /// <summary>
    /// 达到道具效果
    /// </summary>
    /// <param name="hole"></param>
    internal abstract void ItemEffect(Hole hole);

    /// <summary>
    /// 重新激活
    /// </summary>
    internal override void Init()
    {
        actived = true;
    }

    /// <summary>
    /// 碰撞检测
    /// </summary>
    /// <param name="other"></param>
    protected void OnTriggerEnter(Collider other)
    {
        // Only Hole colliders trigger items. The effect runs before the item is returned to its
        // pool.
        Hole hole = other.GetComponent<Hole>();

        if (actived && hole != null)
        {
            ItemEffect(hole);
            DestroyEntity();
        }
    }
}
