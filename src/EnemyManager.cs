using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 敌方汽车管理类
/// </summary>
public class EnemyManager : MonoBehaviour
{
    // 管理类唯一实例
    private static EnemyManager _instance;

    // 定义的字典，用于管理不同类型的Car管理
    private Dictionary<int, EntityManager> managers;

    // 生成和摧毁事件
    internal GameEvent OnDestroyACar;
    internal GameEvent OnCreatACar;

    // 用于存放Car组件
    private static Converter<AEntity, Hole> af;

    // 实例的公开访问
    internal static EnemyManager Instance
    {
        // Null until the first EnemyManager has run Awake.
        get
        {
            return _instance;
        }
    }


    /// <summary>
    /// 这个属性用来获得字典
    /// Lazy初始化，自定义的get方法
    /// i.e. 当开始访问的时候才创建和初始化
    /// </summary>
    internal Dictionary<int, EntityManager> Managers
    {
        get
        {
            
            // Built on first access, so TableManager must already be loaded. Each Car table id
            // gets one pool. Its template is a copy of the model with AIHole and AIController
            // added, left inactive under this transform.
            if (managers == null)
            {
                //按存放Car类型的数量创建随机列表
                managers = new Dictionary<int, EntityManager>();

                //扫描所有的导表
                foreach (int id in TableManager.Instance.GetTableIDs(Tables.Car))
                {
                  //在字典中添加一个敌方汽车对象
                    GameObject objHole = ((HoleTable)TableManager.Instance.GetTableItem(Tables.Car, id)).Model;

                    // Instantiating first means AddComponent changes the copy, not the table's
                    // model.
                    objHole = Instantiate(objHole, transform);

                        // 汽车模型上绑定全功能的AIcar类
                        AIHole aiHole = objHole.AddComponent<AIHole>();

                        objHole.AddComponent<AIController>();

                        objHole.SetActive(false);

                    // 生成对应索引的管理类对象，传入id和AIcar
                    managers.Add(id, new EntityManager(aiHole));

                }
            }

            return managers;
        }
    }

    /// <summary>
    /// 获得车类型为id的所有Hole
    /// </summary>
    /// <returns>The use holes.</returns>
    /// <param name="id">Type of Hole</param>
    internal List<Hole> InUseHoles(int id)
    {

        // ConvertAll returns a new list, so callers can destroy holes while iterating it. An
        // unknown id throws, and an in-use entity that is not a Hole fails the cast.
        return Managers[id].inUse.ConvertAll<Hole>(aEntity => (Hole)aEntity);
    }

 

    // Awake是MonoBehaviour基类实现的虚方法，
    // 大概是用来初始化
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        
       
      
    }

    /// <summary>
    /// 用id创建汽车
    /// </summary>
    /// <returns>The creat.</returns>
    /// <param name="id">Car ID</param>
    /// <param name="position">创建坐标</param>
    /// <param name="angles">创建角度</param>
    internal Hole Creat(int id, Vector3 position, Vector3 angles)
    {
        Hole hole = (Hole)Managers[id].Creat(transform, position, angles);
        // Every pooled hole gets a fresh random name on reuse, before OnCreatACar fires.
        hole.GetName().text = GenerateChineseWords.GenerateChineseWord();
        if (OnCreatACar != null)
        {
            OnCreatACar();
        }

        return hole;
    }

    /// <summary>
    /// 指定汽车类型创建汽车
    /// </summary>
    /// <returns>The creat.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="position">Position.</param>
    /// <param name="angles">Angles.</param>
    /// <param name="velocity">Velocity.</param>
    internal Hole Creat(int id, Vector3 position, Vector3 angles, Vector3 velocity)
    {
        return Creat(id, position, angles);
    }

    /// <summary>
    /// 销毁指定实例
    /// </summary>
    /// <param name="entity">Entity.</param>
    internal void Destory(Hole entity)
    {
        if (OnDestroyACar != null)
        {
            // The event fires before the hole is deactivated and returned to its pool.
            OnDestroyACar();
        }
        entity.DestroyEntity();
    }

    /// <summary>
    /// 销毁所有使用当中的汽车
    /// </summary>
    internal void DestoryAll()
    {
        // Each id iterates a copied list, so holes leaving inUse during Destory do not break the
        // loop.
        foreach (int id in Managers.Keys)
        {
            foreach (Hole car in InUseHoles(id))
            {
                Destory(car);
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
        // In-use holes inactive in the hierarchy, including those under an inactive parent, are
        // not counted.
        int count = 0;
        // 读取存储Car的类型为id汽车管理类的列表中的Car个数
        // 即选取全部类型为type的car并遍历
        foreach (Hole car in InUseHoles(id))
        {
            // 如果有激活的，计数变量加1
            if (car.gameObject.activeInHierarchy)

            {
                count++;
            }
        }
        // 返回激活的数量
        return count;
    }
}
