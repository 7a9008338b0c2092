using UnityEngine;

/// <summary>
/// 实体(AEntity)的管理类：按模板复制实体，并回收复用
/// 生成的实体以它在使用列表中的序号命名
/// </summary>
class EntityManager : AObjectManager<AEntity>
{
    // 生成实体的模板
    protected AEntity template;

    public EntityManager(AEntity template)
    {
        this.template = template;
    }

    /// <summary>
    /// 创建实体并放到父物体下的指定位置
    /// </summary>
    /// <returns>The creat.</returns>
    /// <param name="parent">Parent.</param>
    /// <param name="position">相对父物体的坐标</param>
    /// <param name="angles">相对父物体的角度</param>
    internal AEntity Creat(Transform parent, Vector3 position, Vector3 angles)
    {
        AEntity entity = Creat();
        // Assigning transform.parent keeps the world pose, as DestroyEntity does when it
        // unparents, so a reused entity keeps its scale; position and angles are then set
        // relative to the parent.
        entity.transform.parent = parent;
        entity.transform.localPosition = position;
        entity.transform.localEulerAngles = angles;
        // The name is the entity's index in inUse, which AIHole.Eaten and MarkerManager use as
        // the marker index. It is set before activation so OnEnable and Init already see it.
        entity.gameObject.name = inUse.IndexOf(entity).ToString();
        entity.gameObject.SetActive(true);
        entity.Init();
        return entity;
    }

    /// <summary>
    /// 创建实体并放到父物体的原点
    /// </summary>
    /// <returns>The creat.</returns>
    /// <param name="parent">Parent.</param>
    internal AEntity Creat(Transform parent)
    {
        return Creat(parent, Vector3.zero, Vector3.zero);
    }

    protected override AEntity CreatNew()
    {
        // New copies are cloned from the template with no parent.
        return Object.Instantiate(template);
    }

    protected override void OnCreatObject(AEntity obj)
    {
        obj.SetManager(this);
    }

    protected override void OnDestoryObject(AEntity obj)
    {
        // Pooled entities are hidden instead of destroyed.
        obj.gameObject.SetActive(false);
    }
}
