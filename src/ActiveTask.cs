/*
 * Task that adds elapsed active time to its count and finishes once the count reaches the target.
 * Each time update can also raise GameSave's TaskBest to the current completion ratio.
 */
using UnityEngine;

/// <summary>
/// 在线时间，每局结束时操作
/// </summary>
public class ActiveTask : ATask
{
    public ActiveTask()
    {
    }
    public override string GetText()
    {
        // Any of the three Chinese system languages selects ChineseText. Every other language gets
        // EnglishText.
        if (Application.systemLanguage == SystemLanguage.Chinese ||
        Application.systemLanguage == SystemLanguage.ChineseSimplified ||
        Application.systemLanguage == SystemLanguage.ChineseTraditional)
            return ChineseText;
        else
            return EnglishText;
    }
    public override bool IsFinished()
    {
        if (currentCount >= targetCount)
        {
            return true;
        }
        return false;
    }
    public override void OnActiveTime(float elapsedTime)
    {
        currentCount += elapsedTime;
        // Completion ratio: 30 of 120 seconds gives 0.25. It replaces TaskBest only when higher,
        // so TaskBest never drops here.
        if (currentCount / targetCount > GameSave.Instance.TaskBest)
        {
            GameSave.Instance.TaskBest = currentCount / targetCount;
        }
    }
    public override void ClearZero()
    {
        currentCount = 0f;
    }

    public override void SetTask(string CN_text, string EU_text, int target)
    {
        ChineseText = CN_text;
        EnglishText = EU_text;
        targetCount = target;
    }
}
