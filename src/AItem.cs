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
    /// <param name="player"></param>
    internal abstract void ItemEffect(Hole player);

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
        Hole player = other.GetComponent<Hole>();

        if (actived && player != null)
        {
            ItemEffect(player);
            DestroyEntity();
        }
    }
}
