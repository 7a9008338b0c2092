/*
 * One-touch steering controller: throttle is always 1. While the mouse or a touch is held, yaw is
 * -1 on the left half of the screen and +1 on the right, otherwise 0. An inactive object reports
 * 0, since its Update no longer refreshes rotateSpeed.
 */
using UnityEngine;

public class ScreenClick : MonoBehaviour,IController
{
    float rotateSpeed;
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
        if (!gameObject.activeInHierarchy)
        {
            return 0;
        }
        return rotateSpeed;
    }

    public float GetRotateZ()
    {
        return 0;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKey(KeyCode.Mouse0))
        {
            if (Input.mousePosition.x < Screen.width / 2)
                rotateSpeed = -1;
            else
            {
                rotateSpeed = 1;
            }
        }
        else
        {
            rotateSpeed = 0;

        }

    }
}
