using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 一个用来加载一些不依赖物体的资源的类
/// </summary>
class AssetsManager : MonoBehaviour
{
    static AssetsManager instance;

    bool loaded;

    // 供访问的单例
    public static AssetsManager Instance
    {
        get
        {
            // If no instance exists yet, one is created on a new GameObject.
            if (instance == null)
            {
                GameObject go = new GameObject("AssetsManager");

                instance = go.AddComponent<AssetsManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// 加载方法
    /// </summary>
    /// <param name="showProgress">显示进度事件</param>
    /// <param name="onFinish">完成事件</param>
    public void LoadAssets(GameEvent<float> showProgress, GameEvent onFinish)
    {
        StartCoroutine(LoadMain(showProgress, onFinish));
    }

    /// <summary>
    /// Each 0.1 s tick adds 0.1 on the tick that calls TableManager.Load, and 0.05 otherwise. If
    /// Load sets the instance at once, progress reaches about 1 after 19 ticks, and one more tick
    /// sets loaded. Both events are invoked without null checks. loaded is never reset, so a second
    /// call runs onFinish immediately.
    /// </summary>
    IEnumerator LoadMain(GameEvent<float> showProgress, GameEvent onFinish)
    {
        float progress = 0;
        while (!loaded)
        {
            //加载进度小于1
            if (progress < 1)
            {
                //如果没有持有表格实例
                if (TableManager.Instance == null)
                {
                    //开始加载
                    TableManager.Load();
                    //装入表格耗费0.1的进度
                    progress += 0.1f;
                }
                else
                {
                    //翻译文件的分割耗费0.05的进度
                    progress += 0.05f;
                }
            }
            else
            {
                //加载完成
                loaded = true;
            }
            //控制油条
            showProgress(progress);

            yield return new WaitForSeconds(0.1f);
        }
        //执行callback
        onFinish();
    }
}
