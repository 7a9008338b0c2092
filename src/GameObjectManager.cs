/*
 * Reuses GameObject clones of one template through the AObjectManager base. New objects are cloned
 * from the template, activated when handed out and deactivated when handed back.
 */
using UnityEngine;

/// <summary>
/// 对Car的管理类是继承此基类
/// 主要功能用于生成和管理场景中的Car
/// 使其可以被重复生成和使用
/// </summary>
class GameObjectManager : AObjectManager<GameObject>
{
    // 控制生成的Car的名字
    private static int nextId = 0;
    /// <summary>
    /// Set from the static nextId counter, which all managers share, so ids are 0, 1, 2 in
    /// construction order.
    /// </summary>
    internal int id;
    private int index;

    // 生成的Car的模板
    protected GameObject template;

    public GameObjectManager(GameObject template)
    {
        // 分配识别码并+1
        id = nextId++;

        // 获得模板
        this.template = template;
    }

    /// <summary>
    /// 创建并设置父物体
    /// </summary>
    /// <returns>The creat.</returns>
    /// <param name="parent">Parent.</param>
    internal GameObject Creat(Transform parent)
    {
        GameObject go = Creat();
        // The parent is set after the base Creat returns, so objects taken from the base and newly
        // cloned ones both end up under the given parent.
        go.transform.parent = parent;
        return go;
    }

    protected override GameObject CreatNew()
    {
        return GameObject.Instantiate(template);
    }

    protected override void OnCreatObject(GameObject obj)
    {
        obj.SetActive(true);
    }

    protected override void OnDestoryObject(GameObject obj)
    {
        obj.SetActive(false);
    }
}
