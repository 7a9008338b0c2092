/*
 * Holds at most one item made through ItemManager at this spawner's position. Show creates it only
 * when none is held and creation is allowed, Clean destroys it, and Disconnect forgets it without
 * destroying it.
 */
using UnityEngine;

/// <summary>
/// 食物生成器
/// </summary>
public class EntitySpawner : MonoBehaviour {

    [SerializeField]
    AEntity aEntity;    //生成的食物

    /// <summary>
    /// 创建食物显示到场景中
    /// </summary>
    internal void Show(int id)
    {
        if (aEntity == null && ItemManager.Instance.IsCanCreat)
        {
            aEntity = ItemManager.Instance.Creat(id, transform.position, Vector3.zero);
            aEntity.mySpawner = this;
        }
    }

    /// <summary>
    /// 清理食物
    /// </summary>
    internal void Clean()
    {
        if (aEntity != null)
        {
            aEntity.DestroyEntity();
            aEntity = null;
        }
    }

    internal void Disconnect()
    {
        if (aEntity != null)
        {
            aEntity = null;
        }
    }
}
