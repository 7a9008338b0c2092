/*
 * Holds the Food objects under this scene block, sorted by Size ascending through its own
 * comparer. Init brings eaten food back, AllScore sums every food's size, and GetFood hands out at
 * most the first active one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景块——场景中存放食物的地方
/// </summary>
class SceneCellPart : AEntity, IComparer<Food>
{
    // 食物列表
    List<Food> foods;

    public float AllScore
    {
        get
        {
            // The sum includes inactive foods, so it stays the same as food is eaten.
            float score = 0;
            foreach (var item in foods)
            {
                score += item.Size;
            }
            return score;
        }
    }

    void Awake()
    {
        //初始化场景中已存在的食物
        foods = new List<Food>(GetComponentsInChildren<Food>(true));
        //按体积排序
        foods.Sort(this);
    }

    internal override void Init()
    {
        //激活死亡的食物
        foreach (var item in foods)
        {
            item.Init();
            item.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// 获得比param小的食物
    /// </summary>
    /// <param name="Radius"></param>
    /// <returns></returns>
    internal Food GetFood(float Radius)
    {
        for (int i = 0; i < foods.Count; i++)
        {
            // Only the first active food in size order is examined. If its Radius is not below the
            // argument, the method returns null without looking at larger foods.
            if (foods[i].gameObject.activeInHierarchy)
            {
                if (foods[i].Radius < Radius)
                {
                    return foods[i];
                }
                else
                {
                    return null;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 初始化已存在的食物的位置
    /// </summary>
    internal void UpdatePosition()
    {
        foreach (var item in foods)
        {
            item.ResetPosition();
        }
    }

    int IComparer<Food>.Compare(Food x, Food y)
    {
        return x.Size.CompareTo(y.Size);
    }
}
