// Stand-in for Unity's physics (Rigidbody, ForceMode, Collider, SphereCollider, BoxCollider,
// Physics, LayerMask): not a physics engine. Bodies fall under gravity onto a ground plane at y = 0,
// forces change their velocity, and trigger colliders report what overlaps them. Written from what
// src/ calls, not from Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>How a force is applied; src/ pushes its bodies with accelerations only.</summary>
    public enum ForceMode { Acceleration }

    /// <summary>
    /// A body moved by Physics.Step: velocity integration, gravity, forces, MovePosition at the next
    /// step. A kinematic body moves only by MovePosition or its transform.
    /// </summary>
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool isKinematic;
        public Vector3 centerOfMass = Vector3.zero;
        [NonSerialized] Vector3 mVelocity, mAngularVelocity, force, torque;
        [NonSerialized] bool sleeping, hasMove;
        [NonSerialized] Vector3 movePosition, moveFrom;
        // Per-step state: pushed = a force came since the last step; wasAbove = not sunk into the ground.
        [NonSerialized] internal bool pushed, wasAbove = true, held;
        [NonSerialized] internal float low, high, shift;
        [NonSerialized] internal int stamp;

        internal Rigidbody() { Physics.Bodies.Add(this); }

        public Vector3 velocity
        {
            get { return mVelocity; }
            set { mVelocity = value; sleeping = false; }
        }

        /// <summary>Radians per second about a world axis.</summary>
        public Vector3 angularVelocity
        {
            get { return mAngularVelocity; }
            set { mAngularVelocity = value; sleeping = false; }
        }

        /// <summary>An acceleration (whatever the mass) for the next physics step.</summary>
        public void AddForce(Vector3 f, ForceMode mode)
        {
            sleeping = false;
            pushed = true;
            force += f;
        }

        /// <summary>An angular acceleration about world axes (whatever the mass) for the next physics step.</summary>
        public void AddTorque(Vector3 t, ForceMode mode)
        {
            sleeping = false;
            pushed = true;
            torque += t;
        }

        /// <summary>The body is put at the position at the next physics step, unless its transform was
        /// placed elsewhere in between.</summary>
        public void MovePosition(Vector3 position)
        {
            movePosition = position;
            moveFrom = transform.position;
            hasMove = true;
        }

        /// <summary>Stops the body and drops the forces not yet applied.</summary>
        public void Sleep()
        {
            sleeping = true;
            mVelocity = mAngularVelocity = force = torque = Vector3.zero;
        }

        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() { return sleeping; }

        /// <summary>A non-kinematic body that is awake: the one that gravity and the ground act on.</summary>
        internal bool Moving { get { return !isKinematic && !sleeping; } }

        internal void Integrate(float dt)
        {
            if (hasMove)
            {
                // Still where it was when MovePosition was called, give or take rounding.
                if ((transform.position - moveFrom).sqrMagnitude < 1e-8f) transform.position = movePosition;
                hasMove = false;
            }
            if (isKinematic || sleeping)
            {
                force = torque = Vector3.zero;
                return;
            }
            mVelocity += (force + Physics.gravity) * dt;
            mAngularVelocity += torque * dt;
            force = torque = Vector3.zero;
            transform.position += mVelocity * dt;
            Vector3 turn = mAngularVelocity * dt;
            float angle = turn.magnitude;
            if (angle > 1e-7f)
            {
                Vector3 axis = turn / angle * MathF.Sin(angle / 2);
                transform.rotation = Quaternion.Compose(new Quaternion(axis.x, axis.y, axis.z, MathF.Cos(angle / 2)), transform.rotation);
            }
        }

        /// <summary>Called after the ground has held the body: friction when nothing pushes it, and sleep once still.</summary>
        internal void Rest(float dt)
        {
            if (mVelocity.y < 0) mVelocity.y = 0;
            if (pushed) return;
            float slow = Physics.GroundFriction * dt;
            Vector3 flat = Vector3.MoveTowards(new Vector3(mVelocity.x, 0, mVelocity.z), Vector3.zero, slow);
            mVelocity = new Vector3(flat.x, mVelocity.y, flat.z);
            mAngularVelocity = Vector3.MoveTowards(mAngularVelocity, Vector3.zero, slow);
            if (mVelocity.sqrMagnitude < 1e-4f && mAngularVelocity.sqrMagnitude < 1e-4f) Sleep();
        }
    }

    /// <summary>A collider; its world shape is a sphere or an axis-aligned box.</summary>
    public abstract class Collider : Component
    {
        public bool isTrigger;
        internal bool enabled { get; set; } = true;
        [NonSerialized] internal readonly int order = ++count;
        static int count;

        internal Collider() { Physics.Colliders.Add(this); }

        /// <summary>The Rigidbody on this object or its nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        /// <summary>
        /// World centre and half size of the bounding box (radius &gt; 0 for a sphere), and the
        /// attached Rigidbody, from one walk up the parents.
        /// </summary>
        internal void World(out Vector3 center, out Vector3 extents, out float radius, out Rigidbody body)
        {
            Vector3 p = LocalCenter, scale = Vector3.one;
            Quaternion rotation = Quaternion.identity;
            body = null;
            for (Transform t = transform; t != null; t = t.parent)
            {
                p = t.localPosition + t.localRotation * Vector3.Scale(t.localScale, p);
                scale = Vector3.Scale(t.localScale, scale);
                rotation = Quaternion.Compose(t.localRotation, rotation);
                if (body == null)
                {
                    List<Component> list = t.gameObject.Components;
                    for (int i = 0; i < list.Count && body == null; i++) body = list[i] as Rigidbody;
                }
            }
            center = p;
            Shape(Abs(scale), rotation, out extents, out radius);
        }

        internal abstract Vector3 LocalCenter { get; }
        internal abstract void Shape(Vector3 scale, Quaternion rotation, out Vector3 extents, out float radius);

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    /// <summary>A sphere of radius times the largest world scale.</summary>
    public class SphereCollider : Collider
    {
        internal Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Vector3 LocalCenter { get { return center; } }

        internal override void Shape(Vector3 scale, Quaternion rotation, out Vector3 extents, out float worldRadius)
        {
            worldRadius = Math.Max(Math.Abs(radius) * Math.Max(scale.x, Math.Max(scale.y, scale.z)), 1e-6f);
            extents = Vector3.one * worldRadius;
        }
    }

    /// <summary>A box of size times the world scale, tested as the axis-aligned box around it.</summary>
    public class BoxCollider : Collider
    {
        internal Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter { get { return center; } }

        internal override void Shape(Vector3 scale, Quaternion r, out Vector3 extents, out float worldRadius)
        {
            Vector3 half = Abs(Vector3.Scale(size, scale)) * 0.5f;
            extents = Abs(r * new Vector3(half.x, 0, 0)) + Abs(r * new Vector3(0, half.y, 0)) + Abs(r * new Vector3(0, 0, half.z));
            worldRadius = 0;
        }
    }

    /// <summary>
    /// The world: Step(dt) moves the bodies, holds them on the ground plane y = 0 (layer 0,
    /// Default) unless their layer ignores layer 0, and sends the trigger messages.
    /// </summary>
    public static class Physics
    {
        internal static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal const float GroundFriction = 6f;
        internal static readonly List<Rigidbody> Bodies = new List<Rigidbody>();
        internal static readonly List<Collider> Colliders = new List<Collider>();
        static readonly bool[,] ignored = new bool[32, 32];
        static int steps;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        struct Shape
        {
            public Collider collider;
            public Rigidbody body;
            public Vector3 center, extents;
            public float radius;
            public int layer;
        }
        static Shape[] shapes = new Shape[256];
        static int count;
        // The shapes that have a body, ordered by centre x, for the sweep in Triggers.
        static float[] keys = new float[256];
        static int[] order = new int[256];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (layer1 < 0 || layer1 > 31 || layer2 < 0 || layer2 > 31)
            {
                Debug.LogError("Layer numbers must be between 0 and 31");
                return;
            }
            ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;
        }

        internal static void Step(float dt)
        {
            steps++;
            Bodies.RemoveAll(b => b.destroyed);
            Colliders.RemoveAll(c => c.destroyed);
            foreach (Rigidbody body in Bodies)
                if (body.gameObject.activeInHierarchy) body.Integrate(dt);
            Gather();
            Ground(dt);
            Triggers();
        }

        /// <summary>The world shapes of the active colliders that are triggers or belong to a body.</summary>
        static void Gather()
        {
            count = 0;
            foreach (Collider c in Colliders)
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy) continue;
                var s = new Shape { collider = c, layer = c.gameObject.layer };
                c.World(out s.center, out s.extents, out s.radius, out s.body);
                Rigidbody body = s.body;
                if (body == null && !c.isTrigger) continue;
                if (count == shapes.Length) Array.Resize(ref shapes, count * 2);
                shapes[count++] = s;
                if (body == null || c.isTrigger || !body.Moving) continue;
                if (body.stamp != steps)
                {
                    body.stamp = steps;
                    body.held = false;
                    body.low = float.PositiveInfinity;
                    body.high = float.NegativeInfinity;
                }
                body.held |= !ignored[s.layer & 31, 0];
                body.low = Math.Min(body.low, s.center.y - s.extents.y);
                body.high = Math.Max(body.high, s.center.y + s.extents.y);
            }
        }

        /// <summary>
        /// Keeps each awake body's lowest solid point at y &gt;= 0 and stops its fall, unless it had
        /// already sunk wholly below the ground; a body resting there slows and goes to sleep.
        /// </summary>
        static void Ground(float dt)
        {
            foreach (Rigidbody body in Bodies)
            {
                body.shift = 0;
                if (!body.gameObject.activeInHierarchy || !body.Moving) { body.pushed = false; continue; }
                // Its solid colliders' lowest and highest points, or its position when it has none.
                float low = body.low, high = body.high;
                bool held = body.held;
                if (body.stamp != steps)
                {
                    low = high = body.transform.position.y;
                    held = !ignored[body.gameObject.layer & 31, 0];
                }
                if (held && low < 0.001f && (body.wasAbove || high > 0))
                {
                    if (low < 0)
                    {
                        body.shift = -low;
                        body.transform.position += new Vector3(0, body.shift, 0);
                    }
                    body.Rest(dt);
                }
                body.wasAbove = low + body.shift >= -0.01f;
                body.pushed = false;
            }
            for (int i = 0; i < count; i++)
                if (shapes[i].body != null && shapes[i].body.shift != 0) shapes[i].center.y += shapes[i].body.shift;
        }

        static bool Overlap(in Shape a, in Shape b)
        {
            Vector3 d = a.center - b.center;
            if (Math.Abs(d.x) > a.extents.x + b.extents.x || Math.Abs(d.y) > a.extents.y + b.extents.y
                || Math.Abs(d.z) > a.extents.z + b.extents.z) return false;
            if (a.radius > 0 && b.radius > 0) return d.sqrMagnitude <= (a.radius + b.radius) * (a.radius + b.radius);
            if (a.radius > 0) return SphereInBox(a, b);
            if (b.radius > 0) return SphereInBox(b, a);
            return true;
        }

        static bool SphereInBox(in Shape sphere, in Shape box)
        {
            Vector3 lo = box.center - box.extents, hi = box.center + box.extents, c = sphere.center;
            var nearest = new Vector3(Math.Clamp(c.x, lo.x, hi.x), Math.Clamp(c.y, lo.y, hi.y), Math.Clamp(c.z, lo.z, hi.z));
            return (nearest - c).sqrMagnitude <= sphere.radius * sphere.radius;
        }

        /// <summary>
        /// Pairs each trigger with each collider of another body that it overlaps (layers not
        /// ignored), then sends OnTriggerEnter, OnTriggerStay or OnTriggerExit to both sides.
        /// </summary>
        static void Triggers()
        {
            int n = 0;
            float widest = 0;
            if (keys.Length < count) { keys = new float[count]; order = new int[count]; }
            for (int i = 0; i < count; i++)
            {
                if (shapes[i].body == null) continue;
                keys[n] = shapes[i].center.x;
                order[n++] = i;
                widest = Math.Max(widest, shapes[i].extents.x);
            }
            Array.Sort(keys, order, 0, n);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < count; i++)
            {
                ref Shape t = ref shapes[i];
                if (!t.collider.isTrigger) continue;
                int k = Array.BinarySearch(keys, 0, n, t.center.x - t.extents.x - widest);
                for (k = k < 0 ? ~k : k; k > 0 && keys[k - 1] >= t.center.x - t.extents.x - widest; k--) { }
                for (; k < n && keys[k] <= t.center.x + t.extents.x + widest; k++)
                {
                    int j = order[k];
                    ref Shape o = ref shapes[j];
                    if (j == i || o.body == null || (t.body != null && o.body == t.body)) continue;
                    if (ignored[t.layer & 31, o.layer & 31] || !Overlap(t, o)) continue;
                    // One entry per pair, though two triggers with bodies meet from both sides.
                    now.Add(t.collider.order < o.collider.order ? (t.collider, o.collider) : (o.collider, t.collider));
                }
            }
            HashSet<(Collider, Collider)> before = touching;
            touching = now;
            foreach (var pair in now) Send(pair, before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in before) if (!now.Contains(pair)) Send(pair, "OnTriggerExit");
        }

        static void Send((Collider, Collider) pair, string message)
        {
            Send(pair.Item1, pair.Item2, message);
            Send(pair.Item2, pair.Item1, message);
        }

        /// <summary>To the collider's object and, if it is another one, its body's object.</summary>
        static void Send(Collider to, Collider other, string message)
        {
            if (to.gameObject == null) return;
            Deliver(to.gameObject, other, message);
            Rigidbody body = to.attachedRigidbody;
            if (body != null && body.gameObject != to.gameObject) Deliver(body.gameObject, other, message);
        }

        static void Deliver(GameObject go, Collider other, string message)
        {
            List<Component> list = go.Components;
            for (int i = 0; i < list.Count; i++)
                if (list[i] is MonoBehaviour mb && mb.live && !mb.destroyed) PlayerLoop.Invoke(mb, message, other);
        }
    }

    /// <summary>The project's layer names.</summary>
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", "Food", "Eatting", "Hole" };

        /// <summary>The layer's number, or -1 for a name the project does not have.</summary>
        public static int NameToLayer(string layerName) { return layerName == null ? -1 : Array.IndexOf(names, layerName); }
    }
}
