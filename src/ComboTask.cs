/*
 * Combo task that finishes when currentCount reaches targetCount. Each combo event compares the
 * current ratio with GameSave's TaskBest and keeps the higher one.
 */
using UnityEngine;

public class ComboTask : ATask
{
    public ComboTask()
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
    public override void OnComboOnce()
    {
        if (currentCount / targetCount > GameSave.Instance.TaskBest)
        {
            GameSave.Instance.TaskBest = currentCount / targetCount;
        }
    }

    public override void ClearZero()
    {
        // Resets only this task's count; the TaskBest in GameSave keeps its value.
        currentCount = 0;
    }

    public override void SetTask(string CN_text, string EU_text, int target)
    {
        ChineseText = CN_text;
        EnglishText = EU_text;
        // The int target is stored as a float, so ratios use float division; a target of 0 makes
        // the ratio infinite or NaN.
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
