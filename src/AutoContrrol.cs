/*
 * Controller that always drives full forward: throttle is fixed at 1 and every other axis at 0, so
 * no player input is needed.
 */
using UnityEngine;

public class AutoContrrol : MonoBehaviour, IController
{
    public float GetMoveHorizontal()
    {
        return 0;
    }

    public float GetMoveThrottle()
    {
        return 1;
    }

    public float GetMoveVertical()
    {
        return 0;
    }

    public float GetRotateX()
    {
        return 0;
    }

    public float GetRotateY()
    {
        return 0;
    }

    public float GetRotateZ()
    {
        return 0;
    }
}
