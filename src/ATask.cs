/// <summary>
/// Abstract base for tasks, each holding a float progress count, a target and Chinese and English
/// text. Subclasses override the event hooks they care about to advance progress, and ClearZero to
/// reset it.
/// </summary>
public abstract class ATask
{
    public float currentCount;
    public float targetCount;
    public string ChineseText;
    public string EnglishText;
    public bool isFirstFinished = true;
    public abstract void SetTask(string CN_text, string EU_text, int target);

    public abstract bool IsFinished();

    public virtual void OnActiveTime(float elapsedTime) { }
    public virtual void OnComboOnce() { }
    public virtual void OnGetACar() { }
    public virtual void OnGetADiamond() { }
    public virtual void OnGetAItem() { }

    public virtual void ClearZero() { }
    public abstract string GetText();
}
