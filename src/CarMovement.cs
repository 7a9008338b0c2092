/*
 * Turns controller orders into per-axis accelerations for a rigidbody in local space, with
 * separate limits for the positive (Up) and negative (Down) side of each axis. ASimulationMovement
 * computes an acceleration toward the ordered direction that tapers as speed nears its maximum. It
 * also computes a deceleration that pulls velocity back when it exceeds the ordered maximum,
 * opposes the order, or has no order, and GetAllLocalVelocityChange merges the two. CarMovement
 * reads only throttle and yaw, applies the merged change in world space, and scales turning by
 * forward speed.
 */
using UnityEngine;

abstract class ASimulationMovement : AMovement
{
    public Direction maxVelocity = new Direction(0, 0, 0, 0, 0, 0);
    public Direction accelerate = new Direction(0, 0, 0, 0, 0, 0);
    public Direction decelerate = new Direction(0, 0, 0, 0, 0, 0);
    public Direction maxTurnAngularVelocity = new Direction(0, 0, 0, 0, 0, 0);

    /// <summary>
    /// Each axis takes its Up or Down rate from the sign of the order, or 0 with no order.
    /// </summary>
    protected override Vector3 Accelerate
    {
        get
        {
            Vector3 velocityRate = VelocityRate;
            Vector3 localVelocity = LocalVelocity;

            float x = 0;
            float y = 0;
            float z = 0;

            if (MoveOrder.x > 0)
            {
                x = accelerate.xUp;
            }
            else if (MoveOrder.x < 0)
            {
                x = -accelerate.xDown;
            }


            // Only when already moving the ordered way, the push shrinks with speed; e.g. zUp 10
            // at half the max gives 5, and at or above the max it gives 0.
            if (localVelocity.x * x > 0)
            {
                x *= 1 - Mathf.Max(Mathf.Min(Mathf.Abs(velocityRate.x), 1), 0);
            }

            if (MoveOrder.y > 0)
            {
                y = accelerate.yUp;
            }
            else if (MoveOrder.y < 0)
            {
                y = -accelerate.yDown;
            }

            if (localVelocity.y * y > 0)
            {
                y *= 1 - Mathf.Max(Mathf.Min(Mathf.Abs(velocityRate.y), 1), 0);
            }

            if (MoveOrder.z > 0)
            {
                z = accelerate.zUp;
            }
            else if (MoveOrder.z < 0)
            {
                z = -accelerate.zDown;
            }

            if (localVelocity.z * z > 0)
            {
                z *= 1 - Mathf.Max(Mathf.Min(Mathf.Abs(velocityRate.z), 1), 0);
            }

            return new Vector3(x, y, z);
        }

    }

    /// <summary>
    /// Per axis, the block runs when (max - v) * -v &gt; 0. This happens with no order and any
    /// nonzero v, when moving against the order, or when speed exceeds the ordered max; it never
    /// runs at v = 0.
    /// </summary>
    protected override Vector3 Decelerate
    {
        get
        {
            Vector3 velocityRate = VelocityRate;
            float x = 0;
            float y = 0;
            float z = 0;
            Vector3 localVelocity = LocalVelocity;

            var maxLocal = MaxLocalVelocity;
            if ((maxLocal.x - localVelocity.x) * -localVelocity.x > 0)
            {
                if (velocityRate.x > 0)
                {
                    x -= decelerate.xUp;
                }
                else if (velocityRate.x < 0)
                {
                    x += decelerate.xDown;
                }
                // Braking scales from half strength at rest to full at the max; e.g. rate 0.5
                // gives 0.625, so xUp 4 brakes by 2.5.
                x *= 0.5f + 0.5f * Mathf.Pow(velocityRate.x, 2);
                if (velocityRate.x == 0)
                {
                    x = -localVelocity.x;
                }
            }
            if ((maxLocal.y - localVelocity.y) * -localVelocity.y > 0)
            {
                if (velocityRate.y > 0)
                {
                    y -= decelerate.yUp;
                }
                else if (velocityRate.y < 0)
                {
                    y += decelerate.yDown;
                }
                y *= 0.5f + 0.5f * Mathf.Pow(velocityRate.y, 2);
                if (velocityRate.y == 0)
                {
                    y = -localVelocity.y;
                }
            }
            if ((maxLocal.z - localVelocity.z) * -localVelocity.z > 0)
            {
                if (velocityRate.z > 0)
                {
                    z -= decelerate.zUp;
                }
                else if (velocityRate.z < 0)
                {
                    z += decelerate.zDown;
                }
                z *= 0.5f + 0.5f * Mathf.Pow(velocityRate.z, 2);
                if (velocityRate.z == 0)
                {
                    z = -localVelocity.z;
                }
            }
            return new Vector3(x, y, z);
        }

    }

    /// <summary>
    /// Signed top speed for the ordered direction on each axis, or 0 where nothing is ordered.
    /// </summary>
    public override Vector3 MaxLocalVelocity
    {
        get
        {
            var moveOrder = MoveOrder;
            Vector3 localMax = new Vector3(
               moveOrder.x > 0 ? maxVelocity.xUp : (moveOrder.x < 0 ? -maxVelocity.xDown : 0),
               moveOrder.y > 0 ? maxVelocity.yUp : (moveOrder.y < 0 ? -maxVelocity.yDown : 0),
               moveOrder.z > 0 ? maxVelocity.zUp : (moveOrder.z < 0 ? -maxVelocity.zDown : 0)
               );
            return localMax;
        }
    }

    /// <summary>
    /// Velocity divided by the max for its own sign, so both sides reach ±1 at their own limits;
    /// e.g. zDown 5 and v = -2.5 give -0.5.
    /// </summary>
    protected override Vector3 VelocityRate
    {
        get
        {
            float x = 0;
            float y = 0;
            float z = 0;
            var localVelocity = LocalVelocity;
            if (localVelocity.x > 0)
            {
                x = localVelocity.x / maxVelocity.xUp;
            }
            else if (localVelocity.x < 0)
            {
                x = localVelocity.x / maxVelocity.xDown;
            }
            if (localVelocity.y > 0)
            {
                y = localVelocity.y / maxVelocity.yUp;
            }
            else if (localVelocity.y < 0)
            {
                y = localVelocity.y / maxVelocity.yDown;
            }
            if (localVelocity.z > 0)
            {
                z = localVelocity.z / maxVelocity.zUp;
            }
            else if (localVelocity.z < 0)
            {
                z = localVelocity.z / maxVelocity.zDown;
            }
            return new Vector3(x, y, z);
        }

    }

    internal override Vector3 GetAllLocalVelocityChange()
    {
        float x = 0;
        float y = 0;
        float z = 0;
        Vector3 accelerate = Accelerate;
        Vector3 decelerate = Decelerate;

        // When deceleration and acceleration point opposite ways, only deceleration applies;
        // otherwise they add, as when braking from reverse under a forward order.
        if (decelerate.x * accelerate.x < 0)
        {
            x = decelerate.x;
        }
        else
        {
            x = decelerate.x + accelerate.x;
        }

        if (decelerate.y * accelerate.y < 0)
        {
            y = decelerate.y;
        }
        else
        {
            y = decelerate.y + accelerate.y;
        }

        if (decelerate.z * accelerate.z < 0)
        {
            z = decelerate.z;
        }
        else
        {
            z = decelerate.z + accelerate.z;
        }


        return new Vector3(x, y, z);
    }
}
class CarMovement : ASimulationMovement
{
    public class Wheel
    {
        public float lintVelocity;

        private bool havePower;
        private float grip = 0.9f;

        internal float GetWheelGrip(float velocity)
        {
            return 1;
        }

        internal float SpeedUp(float accelerate)
        {
            return lintVelocity;
        }

        internal float SpeedFit(float velocity, float angle)
        {
            return lintVelocity;
        }


    }



    internal override Vector3 TurnOrder
    {
        get
        {
            if (controller == null)
            {
                return Vector3.zero;
            }
            return Vector3.up * controller.GetRotateY();
        }
    }

    /// <summary>
    /// Only the forward axis is ordered, from throttle; a missing controller gives no movement, as
    /// TurnOrder gives no turn.
    /// </summary>
    internal override Vector3 MoveOrder
    {
        get
        {
            if (controller == null)
            {
                return Vector3.zero;
            }
            return Vector3.forward * controller.GetMoveThrottle();
        }
    }

    internal float GetFrontWheelGrip()
    {

        return 1;
    }

    internal override Vector3 GetTurnAccelerate()
    {
        Vector3 turnAccelerate = Vector3.zero;
        if (TurnOrder.y > 0)
        {
            turnAccelerate += Vector3.up * maxTurnAngularVelocity.yUp * TurnOrder.y;
        }
        else if (TurnOrder.y < 0)
        {
            turnAccelerate += Vector3.up * maxTurnAngularVelocity.yDown * TurnOrder.y;
        }
        // Turning is scaled by forward local speed: at 8.3333333 the factor is 1, standing still
        // gives no turn, and reversing flips the turn direction. yDown is multiplied by the
        // negative order, so a left turn stays negative.
        var speedFactor = LocalVelocity.z / 8.3333333f;

        turnAccelerate *= speedFactor;

        return turnAccelerate;
    }

    internal override void Init()
    {
    }

    internal override void UpdateTurn(float deltaTime)
    {
        Rigidbody.AddTorque(GetTurnAccelerate(), ForceMode.Acceleration);
    }

    internal override void UpdateVelocity(float deltaTime)
    {

        // The local change is rebuilt from the transform's axes; ForceMode.Acceleration applies it
        // without regard to mass.
        Vector3 velocityChange = GetAllLocalVelocityChange();

        Vector3 velocity2World = Vector3.zero;
        velocity2World += transform.right * velocityChange.x;
        velocity2World += transform.up * velocityChange.y;
        velocity2World += transform.forward * velocityChange.z;
        Rigidbody.AddForce(velocity2World, ForceMode.Acceleration);

    }
}
