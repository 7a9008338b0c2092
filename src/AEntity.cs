using UnityEngine;

/// <summary>
/// 定义所有需要管理并复用实体的基类
/// </summary>
abstract class AEntity : MonoBehaviour
{
    /// <summary>
    /// SetManager must run before DestroyEntity, because the manager is used without a null check.
    /// </summary>
    EntityManager entityManager;

    /// <summary>
    /// 刷新该实体的信息
    /// </summary>
    internal abstract void Init();

    /// <summary>
    /// 用于销毁实体的方法
    /// </summary>
    internal void DestroyEntity()
    {
        //关闭物体
        gameObject.SetActive(false);

        //如果有Spawner的引用
        if (mySpawner != null)
        {
            //断开与Spawner的连接
            mySpawner.Disconnect();
            // Clearing the link stops a reused entity from reporting to its old spawner.
            mySpawner = null;
        }

        // Unparenting before pooling keeps a parent destroyed later from taking the pooled object
        // with it.
        transform.parent = null;
        //通知管理器销毁
        GetManager().Destory(this);
    }

    /// <summary>
    /// 获得管理器
    /// </summary>
    /// <returns>The manager.</returns>
    protected EntityManager GetManager()
    {
        return entityManager;
    }

    internal EntitySpawner mySpawner;

    internal void SetManager(EntityManager manager)
    {
        entityManager = manager;
    }
}
