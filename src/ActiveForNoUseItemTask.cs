using UnityEngine;

/// <summary>
/// 连续不使用道具的在线时间
/// </summary>
public class ActiveForNoUseItemTask : ActiveTask
{
    bool isGoNext = true;

    public ActiveForNoUseItemTask()
    {
    }

    /// <summary>
    /// Time counts only until the first item is picked up. After that the count stays where it is
    /// until ClearZero starts the task again.
    /// </summary>
    public override void OnActiveTime(float delayTime)
    {
        if (isGoNext)
        {
            currentCount += delayTime;
            // TaskBest keeps the highest progress ratio reached by any task.
            if (currentCount / targetCount > GameSave.Instance.TaskBest)
            {
                GameSave.Instance.TaskBest = currentCount / targetCount;
            }
        }
    }
    public override void OnGetAItem()
    {
        isGoNext = false;
    }
    public override void ClearZero()
    {
        base.ClearZero();
        isGoNext = true;
    }

}
