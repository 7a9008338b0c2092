/*
 * Deactivates its GameObject once timeLong seconds pass after it was enabled, calling OnFinish
 * first if set. Re-enabling restarts the timer.
 */
using UnityEngine;

public class EffectTimeTrigger : MonoBehaviour
{
	public delegate void Event();
	public Event OnFinish;

	public float timeLong = 1;
    float startTime;
	void OnEnable()
    {
        startTime = Time.time;
	}
	
	void Update()
    {
		if (Time.time - startTime > timeLong)
        {
            if (OnFinish != null)
            {
                OnFinish();
            }
            gameObject.SetActive(false);
		}
	}
}
