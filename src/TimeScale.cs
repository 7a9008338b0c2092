/*
 * Combines three controls into Time.timeScale. While set, pause or hang-up each force the scale to
 * 0, and TimeZoom multiplies it otherwise. Every setter writes the product pause * hangUp *
 * timeZoom, so clearing one control brings back the effect of the others. Example: TimeZoom 2 with
 * pause on gives 0, and turning pause off gives 2.
 */
using UnityEngine;

public class TimeScale
{
    private static TimeScale instance;

    private float hangUp = 1;

    private float pause = 1;

    private float timeZoom = 1;

    private TimeScale()
    {

        hangUp = 1;
        pause = 1;
        timeZoom = 1;
    }

    /// <summary>
    /// Created on first use. All the static properties go through this single object.
    /// </summary>
    public static TimeScale Instance
    {
        get
        {
            if (instance == null)
            { instance = new TimeScale(); }
            return instance;
        }
    }

    /// <summary>
    /// 暂停控制
    /// </summary>
    public static bool Pause
    {
        get
        {
            // Reads the field rather than Time.timeScale, so a direct change to Time.timeScale
            // elsewhere does not show up here.
            return !(Instance.pause > 0);
        }
        set
        {
            if (value)
            {
                Instance.pause = 0;
            }
            else
            {
                Instance.pause = 1;
            }
            Time.timeScale = Instance.pause * Instance.hangUp * Instance.timeZoom;
        }
    }

    /// <summary>
    /// 挂起控制
    /// </summary>
    public static bool HangUp
    {
        get
        {
            return !(Instance.hangUp > 0);
        }
        set
        {
            if (value)
            {
                Instance.hangUp = 0;
            }
            else
            {
                Instance.hangUp = 1;
            }
            Time.timeScale = Instance.pause * Instance.hangUp * Instance.timeZoom;
        }
    }

    public static float TimeZoom
    {
        get
        {
            return Instance.timeZoom;
        }
        set
        {
            Instance.timeZoom = value;
            Time.timeScale = Instance.pause * Instance.hangUp * Instance.timeZoom;
        } 
    }
}
