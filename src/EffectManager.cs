/*
 * Holds the single EffectManager and a dictionary of EntityManager objects keyed by int. Only
 * Awake sets anything, and it leaves the dictionary empty.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 特效管理类，存放和管理特效
/// </summary>
public class EffectManager : MonoBehaviour
{
    // 管理类的唯一实例
    private static EffectManager _instance;

    // 定义的字典，用于管理不同特效类型的实例列表
    private Dictionary<int, EntityManager> managers;

    // 生成和销毁时产生的事件
    internal GameEvent OnDestroyAEffect;
    internal GameEvent OnCreatAEffect;

    // 公开访问的实例
    public static EffectManager Instance
    {
        get
        {
            return _instance;
        }
    }

    // Awake是MonoBehaviour基类实现的虚方法，
    // 大概是用来初始化
    void Awake()
    {
        // The first Awake to run claims the static instance, and later copies do not replace it.
        // Instance stays null until some EffectManager has woken.
        if (_instance == null)
        {
            _instance = this;
        }
        //创建管理字典
        managers = new Dictionary<int, EntityManager>();

    }
}
