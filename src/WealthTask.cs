/*
 * Task measured by unlocked cars. Progress is read from PropertyManager's unlocked-car count
 * whenever the text is requested or completion is checked, and that ratio can raise GameSave's
 * TaskBest.
 */
using UnityEngine;

/// <summary>
/// 财富任务
/// </summary>
public class WealthTask : ATask
{
    public WealthTask()
    {
    }
    public override bool IsFinished()
    {
        // Refreshes currentCount and TaskBest before the check, so asking for completion also
        // updates the stored progress.
        OnGetACar();
        Debug.Log("PropertyManager.Instance.GetUnlockCarCount() :" + PropertyManager.Instance.GetUnlockCarCount()+"  "+ targetCount);
        if (PropertyManager.Instance.GetUnlockCarCount() >= targetCount)
        {
            return true;
        }
        return false;
    }
    public override void OnGetACar()
    {
        currentCount = PropertyManager.Instance.GetUnlockCarCount();
        // Two of four cars gives 0.5.
        if (currentCount / targetCount > GameSave.Instance.TaskBest)
        {
            GameSave.Instance.TaskBest = currentCount / targetCount;
        }
    }

    /// <summary>
    /// currentCount is recomputed from unlocked cars on each refresh, so there is nothing kept here
    /// to reset.
    /// </summary>
    public override void ClearZero()
    {
    }

    public override void SetTask(string CN_text, string EU_text, int target)
    {
        ChineseText = CN_text;
        EnglishText = EU_text;
        targetCount = target;
    }

    public override string GetText()
    {
        OnGetACar();
        if (Application.systemLanguage == SystemLanguage.Chinese ||
        Application.systemLanguage == SystemLanguage.ChineseSimplified ||
        Application.systemLanguage == SystemLanguage.ChineseTraditional)
            return ChineseText;
        else
            return EnglishText;
    }
}
