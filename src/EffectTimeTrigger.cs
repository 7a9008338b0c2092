using UnityEngine;

public class EffectTimeTrigger : MonoBehaviour
{
	public delegate void Event();
	public Event OnFinish;

	public float timeLong = 1;
    float time;
	void OnEnable()
    {
        time = Time.time;
	}
	
	void Update()
    {
		// Uses scaled Time.time. OnEnable restarts the timer, so a reactivated object runs again.
		if (Time.time - time > timeLong)
        {
            if (OnFinish != null)
            {
                OnFinish();
            }
            gameObject.SetActive(false);
		}
	}
}
