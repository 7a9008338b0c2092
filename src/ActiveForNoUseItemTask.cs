using UnityEngine;

/// <summary>
/// 连续不使用道具的在线时间
/// </summary>
public class ActiveForNoUseItemTask : ActiveTask
{
    bool isCounting = true;

    public ActiveForNoUseItemTask()
    {
    }

    /// <summary>
    /// Time counts only until the first item is picked up. After that the count stays where it is
    /// until ClearZero starts the task again.
    /// </summary>
    public override void OnActiveTime(float elapsedTime)
    {
        if (isCounting)
        {
            currentCount += elapsedTime;
            // TaskBest keeps the highest progress ratio reached by any task.
            if (currentCount / targetCount > GameSave.Instance.TaskBest)
            {
                GameSave.Instance.TaskBest = currentCount / targetCount;
            }
        }
    }
    public override void OnGetAItem()
    {
        isCounting = false;
    }
    public override void ClearZero()
    {
        base.ClearZero();
        isCounting = true;
    }

}
