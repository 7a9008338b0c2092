/*
 * Moves a hole straight from controller input. The horizontal axis drives x and the throttle
 * drives z, scaled by speed, while the turn and acceleration members all return zero. All motion
 * happens in UpdateVelocity through Rigidbody.MovePosition.
 */
using UnityEngine;

class HoleMovement : AMovement
{
    Vector3 velocity = Vector3.zero;

    public float speed = 10;

    public override Vector3 MaxLocalVelocity
    {
        get
        {
            return MoveOrder * speed;
        }
    }

    protected override Vector3 VelocityRate
    {
        get
        {
            return Vector3.zero;
        }
    }

    protected override Vector3 Accelerate
    {
        get
        {
            return Vector3.zero;
        }
    }

    protected override Vector3 Decelerate
    {
        get
        {
            return Vector3.zero;
        }
    }

    internal override Vector3 TurnOrder
    {
        get
        {
            return Vector3.zero;
        }
    }

    internal override Vector3 MoveOrder
    {
        get
        {
            if (controller == null)
            {
                // With no controller, such as after PlayerHole.Eaten clears it, the hole gets no
                // movement order and eases to a stop.
                return Vector3.zero;
            }
            return new Vector3(controller.GetMoveHorizontal(), 0, controller.GetMoveThrottle());
        }
    }

    internal override Vector3 GetAllLocalVelocityChange()
    {
        return Vector3.zero;
    }

    internal override Vector3 GetTurnAccelerate()
    {
        return Vector3.zero;
    }

    internal override void Init()
    {

    }

    internal override void UpdateTurn(float deltaTime)
    {

    }

    internal override void UpdateVelocity(float deltaTime)
    {
        // velocity holds the displacement for one call, not units per second. Example: speed 10,
        // dt 0.02 and full throttle give a target z of 0.2 with a step limit of 0.2, so the target
        // is reached in one call. The offset is added in world space, without the body's rotation.
        velocity = Vector3.MoveTowards(velocity, MaxLocalVelocity * deltaTime, speed * deltaTime);
        Rigidbody.MovePosition(transform.position + velocity);
    }
}
