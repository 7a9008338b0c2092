using System.Collections.Generic;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    /// <summary>
    /// 道具类型总数
    /// </summary>
    public int ItemTypeCount { get { return items.Length; } }

    // 管理类唯一实例
    private static ItemManager _instance;

    // 定义的字典，用于管理不同类型的汽车管理
    private Dictionary<int, EntityManager> managers;

    // 预制货车数组，预留？
    [SerializeField]
    private AItem[] items = null;

    bool isCanCreat = false;

    // 生成和摧毁事件
    internal GameEvent OnDestroyADiamonds;
    internal GameEvent OnCreatADiamonds;


    // 实例的公开访问
    internal static ItemManager Instance
    {
        get
        {
            return _instance;
        }
    }

    internal bool IsCanCreat
    {
        get { return isCanCreat; }
        set
        {
            if (isCanCreat != value)
            {
                // Switching creation off first destroys every item in use. Setting the current
                // value again does nothing.
                if (!value)
                {
                    DestroyAll();
                }

                isCanCreat = value;
            }
        }
    }


    // Awake是MonoBehaviour基类实现的虚方法，
    // 大概是用来初始化
    void Awake()
    {
        if (_instance == null)
        {
            // The first instance wins.
            _instance = this;
        }
        //按存放汽车类型的数量创建随机列表
        managers = new Dictionary<int, EntityManager>();

        //实例化道具
        for (int i = 0; i < items.Length; i++)
        {
            managers.Add(i, new EntityManager(items[i]));
        }
       
    }


    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 用id创建道具
    /// </summary>
    /// <returns>The creat.</returns>
    /// <param name="id">Car ID</param>
    /// <param name="position">创建坐标</param>
    /// <param name="angles">创建角度</param>
    internal AItem Creat(int id, Vector3 position, Vector3 angles)
    {
        // 如果不可以创建的话
        if (!IsCanCreat)
        {
            // Creation is off by default, so callers must handle null until IsCanCreat is set.
            return null;
        }
        // 根据list的序号生成Car
        AItem element = (AItem)managers[id].Creat(transform, position, angles);
        // The pool index is stored on the item so Destory can find its pool.
        element.id = id;

        if (OnCreatADiamonds != null)
        {
            OnCreatADiamonds();
        }
        // 返回创建的Car
        return element;
    }

    /// <summary>
    /// 指定道具类型创建道具
    /// </summary>
    /// <returns>The creat.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="position">Position.</param>
    /// <param name="angles">Angles.</param>
    /// <param name="velocity">Velocity.</param>
    internal AItem Creat(int id, Vector3 position, Vector3 angles, Vector3 velocity)
    {
        return Creat(id, position, angles);
    }

    /// <summary>
    /// 销毁指定实例
    /// </summary>
    /// <param name="entity">Entity.</param>
    internal void Destory(AItem entity)
    {
        if (OnDestroyADiamonds != null)
        {
            OnDestroyADiamonds();
        }
        managers[entity.id].Destory(entity);
    }

    /// <summary>
    /// 销毁所有使用当中的汽车
    /// </summary>
    internal void DestroyAll()
    {
        foreach (int id in managers.Keys)
        {
            // A copy is iterated so the loop stays valid if destroying removes items from inUse.
            foreach (AEntity element in new List<AEntity>(managers[id].inUse))
            {
                element.DestroyEntity();
            }
        }
    }

    /// <summary>
    /// Gets the active count.
    /// 查询指定Car的定义列表数量
    /// </summary>
    /// <returns>The active count.</returns>
    /// <param name="id">Identifier.</param>
    internal int GetActiveCount(int id)
    {
        return 0;
    }
}
