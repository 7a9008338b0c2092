/*
 * Diamond task that adds one to the count for each diamond picked up. It finishes when the count
 * reaches the target, and each pickup may raise GameSave's TaskBest ratio.
 */
using UnityEngine;

public class MoneyTask : ATask
{
    public MoneyTask()
    {
    }
    public override bool IsFinished()
    {
        if (currentCount >= targetCount)
        {
            return true;
        }
        return false;
    }
    public override void OnGetADiamond()
    {
        currentCount++;
        // With a target of 5, the third diamond gives 3 / 5 = 0.6, which is stored if TaskBest was
        // lower.
        if (currentCount / targetCount > GameSave.Instance.TaskBest)
        {
            GameSave.Instance.TaskBest = currentCount / targetCount;
        }
    }

    public override void ClearZero()
    {
        // Progress restarts from zero; TaskBest is left as it is.
        currentCount = 0f;
    }

    public override void SetTask(string CN_text, string EU_text, int target)
    {
        ChineseText = CN_text;
        EnglishText = EU_text;
        targetCount = target;
    }

    public override string GetText()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese ||
        Application.systemLanguage == SystemLanguage.ChineseSimplified ||
        Application.systemLanguage == SystemLanguage.ChineseTraditional)
            return ChineseText;
        else
            return EnglishText;
    }
}
