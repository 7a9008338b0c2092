/*
 * Abstract base for Rigidbody-driven movers. Each frame, unless TimeScale.HangUp is set, Update
 * calls UpdateTurn and then UpdateVelocity with Time.deltaTime. Subclasses supply the orders,
 * rates and the per-frame integration. InitMovement stops the body before handing over to the
 * subclass's Init. The Rigidbody is fetched lazily once and shared by every velocity getter.
 */
using UnityEngine;
[RequireComponent(typeof(Rigidbody))]
public abstract class AMovement : MonoBehaviour
{
    /// <summary>
    /// Six per-axis values. The array constructor reads them in the order xUp, xDown, yUp, yDown,
    /// zUp, zDown, so the array needs at least six elements.
    /// </summary>
    [System.Serializable]
    public class Direction
    {
        public float xDown;
        public float xUp;
        public float yUp;
        public float yDown;
        /// <summary>
        /// The z values start at 10 only when no constructor runs, such as when Unity deserializes
        /// the class. Both constructors overwrite them.
        /// </summary>
        public float zUp = 10;
        public float zDown = 10;
        public Direction(
            float xUp,
            float xDown,
            float yUp,
            float yDown,
            float zUp,
            float zDown)
        {
            this.zUp = zUp;
            this.zDown = zDown;
            this.xDown = xDown;
            this.xUp = xUp;
            this.yUp = yUp;
            this.yDown = yDown;
        }
        public Direction(float[] points)
        {
            xUp = points[0];
            xDown = points[1];
            yUp = points[2];
            yDown = points[3];
            zUp = points[4];
            zDown = points[5];
        }
    }
    internal IController controller;

    protected Rigidbody mRigidbody;
    /// <summary>
    /// RequireComponent ensures GetComponent finds a Rigidbody on this object. The result is cached
    /// after the first access.
    /// </summary>
    internal Rigidbody Rigidbody
    {
        get
        {
            if (mRigidbody == null)//如果刚体为空
            {
                mRigidbody = GetComponent<Rigidbody>();//通过脚本获取组件
            }
            return mRigidbody;
        }
    }

    public abstract Vector3 MaxLocalVelocity { get; }
    public virtual Vector3 Velocity
    {
        get { return Rigidbody.velocity; }
    }

    public virtual Vector3 TurnVelocity
    {
        get { return Rigidbody.angularVelocity; }
    }

    /// <summary>
    /// Projects the world velocity onto the object's own axes. For an unrotated object with
    /// Velocity (1, 0, 5), the result is (1, 0, 5).
    /// </summary>
    public virtual Vector3 LocalVelocity
    {
        get
        {
            return new Vector3(
                Vector3.Dot(Velocity, transform.right),
                Vector3.Dot(Velocity, transform.up),
                Vector3.Dot(Velocity, transform.forward));
        }
    }

    internal abstract Vector3 TurnOrder { get; }
    internal abstract Vector3 MoveOrder { get; }
    /// <summary>
    /// Velocities are zeroed before Init, so the subclass starts from a body at rest.
    /// </summary>
    internal void InitMovement()
    {
            Rigidbody.velocity = Vector3.zero;
            Rigidbody.angularVelocity = Vector3.zero;
            Init();
    }

    protected abstract Vector3 VelocityRate
    {
        get;
    }
    protected abstract Vector3 Accelerate
    {
        get;
    }
    protected abstract Vector3 Decelerate
    {
        get;
    }

    /// <summary>
    /// 得到旋转加速度
    /// </summary>
    /// <returns></returns>
    internal abstract Vector3 GetTurnAccelerate();


    internal abstract Vector3 GetAllLocalVelocityChange();

    internal abstract void UpdateVelocity(float deltaTime);
    internal abstract void UpdateTurn(float deltaTime);
    internal abstract void Init();
    /// <summary>
    /// Turning is updated before velocity each frame. While hung up, neither runs, so no movement
    /// is integrated.
    /// </summary>
    protected virtual void Update()
    {
        if (!TimeScale.HangUp)
        {
            UpdateTurn(Time.deltaTime);
            UpdateVelocity(Time.deltaTime);
        }
    }
}
