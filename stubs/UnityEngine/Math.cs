// Stand-in for Unity's maths types (vectors, quaternions, Mathf, Random, Color, Rect, Bounds), written from what src/ calls.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Float helpers. Lerp clamps its t to 0..1, MoveTowards never passes its target; RoundToInt
    /// rounds halves to even.
    /// </summary>
    public static class Mathf
    {
        public const float PI = 3.14159274f;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;

        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }

        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }

        public static float Sin(float f) { return MathF.Sin(f); }
        public static float Tan(float f) { return MathF.Tan(f); }
        public static float Acos(float f) { return MathF.Acos(f); }
        public static float Sqrt(float f) { return MathF.Sqrt(f); }
        public static float Pow(float f, float p) { return MathF.Pow(f, p); }

        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }

        /// <summary>Interpolates from a to b by t clamped to 0..1.</summary>
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }

        /// <summary>
        /// The target when it is at most maxDelta away (or is current itself); otherwise one step of
        /// maxDelta from current toward it (away from it for a negative maxDelta).
        /// </summary>
        public static float MoveTowards(float current, float target, float maxDelta)
        {
            float gap = target - current;
            float distance = Math.Abs(gap);
            if (distance <= maxDelta || distance == 0f)
                return target;
            return current + gap / distance * maxDelta;
        }

        internal static float Clamp01(float value)
        {
            if (value < 0f) return 0f;
            if (value > 1f) return 1f;
            return value;
        }

        internal static string Format(float f, string format)
        {
            return f.ToString(format, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Random numbers from one System.Random. The int Range excludes max (Range(4, 4) gives 4);
    /// the float Range and value include both ends.
    /// </summary>
    public static class Random
    {
        private static readonly System.Random rng = new System.Random(1);

        /// <summary>A float in 0..1, both ends included.</summary>
        static float value
        {
            get { return (float)(rng.Next(0, (1 << 24) + 1) / (double)(1 << 24)); }
        }

        /// <summary>An int from min up to but not including max; min when they are equal.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive < maxExclusive)
                return rng.Next(minInclusive, maxExclusive);
            if (minInclusive == maxExclusive)
                return minInclusive;
            // Reversed bounds: a value in (max, min].
            return minInclusive - rng.Next(0, minInclusive - maxExclusive);
        }

        /// <summary>A float between min and max, both included.</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }
    }

    public struct Vector2 : IEquatable<Vector2>
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0f, 0f); } }
        public static Vector2 one { get { return new Vector2(1f, 1f); } }

        public float magnitude { get { return MathF.Sqrt(x * x + y * y); } }

        /// <summary>This vector with length 1, or zero when it is shorter than Vector3.ShortestLength.</summary>
        public Vector2 normalized
        {
            get
            {
                float length = magnitude;
                if (!(length >= Vector3.ShortestLength))
                    return zero;
                return new Vector2(x / length, y / length);
            }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

        /// <summary>Drops z.</summary>
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        /// <summary>Adds z = 0.</summary>
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        public bool Equals(Vector2 other) { return x.Equals(other.x) && y.Equals(other.y); }
        public override bool Equals(object other) { return other is Vector2 v && Equals(v); }
        public override int GetHashCode() { return HashCode.Combine(x, y); }
    }

    /// <summary>
    /// A point or direction in Unity's left-handed space: x right, y up, z forward.
    /// </summary>
    public struct Vector3 : IEquatable<Vector3>
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 back { get { return new Vector3(0f, 0f, -1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

        /// <summary>
        /// The stand-in's own choice: a vector shorter than this has no direction to speak of, so
        /// normalizing it gives zero rather than a blown-up rounding error.
        /// </summary>
        internal const float ShortestLength = 1e-6f;

        internal float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }

        /// <summary>This vector with length 1, or zero when it is shorter than ShortestLength.</summary>
        public Vector3 normalized
        {
            get
            {
                float length = magnitude;
                if (!(length >= ShortestLength))
                    return zero;
                return this / length;
            }
        }

        public static float Dot(Vector3 lhs, Vector3 rhs)
        {
            return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z;
        }

        public static Vector3 Cross(Vector3 lhs, Vector3 rhs)
        {
            return new Vector3(
                lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.x * rhs.y - lhs.y * rhs.x);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        /// <summary>
        /// Unsigned angle in degrees, 0..180, from the sine (length of the cross product) and the
        /// cosine (dot product) of the pair; 0 when either vector is zero, since both are then 0.
        /// </summary>
        public static float Angle(Vector3 from, Vector3 to)
        {
            double cx = (double)from.y * to.z - (double)from.z * to.y;
            double cy = (double)from.z * to.x - (double)from.x * to.z;
            double cz = (double)from.x * to.y - (double)from.y * to.x;
            double sine = Math.Sqrt(cx * cx + cy * cy + cz * cz);
            double cosine = (double)from.x * to.x + (double)from.y * to.y + (double)from.z * to.z;
            return (float)(Math.Atan2(sine, cosine) * (180.0 / Math.PI));
        }

        /// <summary>Interpolates from a to b by t clamped to 0..1.</summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        /// <summary>
        /// The target when it is at most maxDistanceDelta away (or is current itself); otherwise one
        /// step of maxDistanceDelta from current along the line to it.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 gap = target - current;
            float distance = gap.magnitude;
            if (distance <= maxDistanceDelta || distance == 0f)
                return target;
            return current + gap * (maxDistanceDelta / distance);
        }

        /// <summary>Component-wise product.</summary>
        internal static Vector3 Scale(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public bool Equals(Vector3 other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z); }
        public override bool Equals(object other) { return other is Vector3 v && Equals(v); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z); }

        public override string ToString()
        {
            return "(" + Mathf.Format(x, "F1") + ", " + Mathf.Format(y, "F1") + ", " + Mathf.Format(z, "F1") + ")";
        }
    }

    /// <summary>
    /// A rotation. q * v rotates v; Compose(a, b) * v == a * (b * v). A positive angle about y turns
    /// forward (0,0,1) toward right (1,0,0); a positive angle about x turns forward toward down.
    /// </summary>
    public struct Quaternion : IEquatable<Quaternion>
    {
        internal float x;
        internal float y;
        internal float z;
        internal float w;

        internal Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        internal static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        /// <summary>The rotation by inner, then by outer.</summary>
        internal static Quaternion Compose(Quaternion outer, Quaternion inner)
        {
            return new Quaternion(
                outer.w * inner.x + outer.x * inner.w + outer.y * inner.z - outer.z * inner.y,
                outer.w * inner.y + outer.y * inner.w + outer.z * inner.x - outer.x * inner.z,
                outer.w * inner.z + outer.z * inner.w + outer.x * inner.y - outer.y * inner.x,
                outer.w * inner.w - outer.x * inner.x - outer.y * inner.y - outer.z * inner.z);
        }

        /// <summary>Rotates the point by the rotation.</summary>
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            // v' = v + w*t + q.xyz x t, with t = 2 * (q.xyz x v).
            Vector3 u = new Vector3(rotation.x, rotation.y, rotation.z);
            Vector3 t = Vector3.Cross(u, point) * 2f;
            return point + t * rotation.w + Vector3.Cross(u, t);
        }

        /// <summary>The opposite rotation.</summary>
        internal static Quaternion Inverse(Quaternion rotation)
        {
            float n = rotation.x * rotation.x + rotation.y * rotation.y + rotation.z * rotation.z + rotation.w * rotation.w;
            if (n <= 0f)
                return identity;
            return new Quaternion(-rotation.x / n, -rotation.y / n, -rotation.z / n, rotation.w / n);
        }

        /// <summary>
        /// Rotation by z degrees about z, then x about x, then y about y (q = qy * qx * qz).
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double hx = x * (Math.PI / 360.0), hy = y * (Math.PI / 360.0), hz = z * (Math.PI / 360.0);
            Quaternion qx = new Quaternion((float)Math.Sin(hx), 0f, 0f, (float)Math.Cos(hx));
            Quaternion qy = new Quaternion(0f, (float)Math.Sin(hy), 0f, (float)Math.Cos(hy));
            Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(hz), (float)Math.Cos(hz));
            return Compose(qy, Compose(qx, qz));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        /// <summary>
        /// The rotation whose forward (z) is the given direction and whose up (y) lies in the plane
        /// of forward and upwards. Identity for a zero direction.
        /// </summary>
        internal static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Vector3 f = forward.normalized;
            if (f.sqrMagnitude == 0f)
                return identity;
            Vector3 r = Vector3.Cross(upwards, f);
            if (r.sqrMagnitude < 1e-12f)
            {
                // upwards is parallel to forward (or zero): take any perpendicular up.
                r = Vector3.Cross(Mathf.Abs(f.y) < 0.9f ? Vector3.up : Vector3.forward, f);
            }
            r = r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            return FromBasis(r, u, f);
        }

        /// <summary>The rotation taking the x, y, z axes to the given orthonormal right, up, forward.</summary>
        private static Quaternion FromBasis(Vector3 r, Vector3 u, Vector3 f)
        {
            // Matrix columns are r, u, f.
            float m00 = r.x, m01 = u.x, m02 = f.x;
            float m10 = r.y, m11 = u.y, m12 = f.y;
            float m20 = r.z, m21 = u.z, m22 = f.z;
            float trace = m00 + m11 + m22;
            Quaternion q;
            if (trace > 0f)
            {
                float s = MathF.Sqrt(trace + 1f) * 2f;
                q = new Quaternion((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
            }
            else if (m00 > m11 && m00 > m22)
            {
                float s = MathF.Sqrt(1f + m00 - m11 - m22) * 2f;
                q = new Quaternion(0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
            }
            else if (m11 > m22)
            {
                float s = MathF.Sqrt(1f + m11 - m00 - m22) * 2f;
                q = new Quaternion((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
            }
            else
            {
                float s = MathF.Sqrt(1f + m22 - m00 - m11) * 2f;
                q = new Quaternion((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
            }
            return Normalize(q);
        }

        private static Quaternion Normalize(Quaternion q)
        {
            float n = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            if (n < 1e-6f)
                return identity;
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }

        public bool Equals(Quaternion other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w); }
        public override bool Equals(object other) { return other is Quaternion q && Equals(q); }
        public override int GetHashCode() { return HashCode.Combine(x, y, z, w); }
    }

    /// <summary>An RGBA colour with components in 0..1.</summary>
    public struct Color : IEquatable<Color>
    {
        public float r;
        public float g;
        public float b;
        internal float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        /// <summary>Interpolates each component from a to b by t clamped to 0..1.</summary>
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(
                a.r + (b.r - a.r) * t,
                a.g + (b.g - a.g) * t,
                a.b + (b.b - a.b) * t,
                a.a + (b.a - a.a) * t);
        }

        public bool Equals(Color other) { return r.Equals(other.r) && g.Equals(other.g) && b.Equals(other.b) && a.Equals(other.a); }
        public override bool Equals(object other) { return other is Color c && Equals(c); }
        public override int GetHashCode() { return HashCode.Combine(r, g, b, a); }
    }

    /// <summary>A rectangle from its corner (x, y) and its size.</summary>
    public struct Rect
    {
        internal float x;
        internal float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>An axis-aligned box, kept as its lowest and highest corners.</summary>
    public struct Bounds
    {
        readonly Vector3 low, high;

        /// <summary>The box of the given full size around the centre.</summary>
        public Bounds(Vector3 center, Vector3 size)
        {
            Vector3 half = size * 0.5f;
            low = center - half;
            high = center + half;
        }

        internal Vector3 Middle { get { return (low + high) * 0.5f; } }
        internal Vector3 HalfSize { get { return (high - low) * 0.5f; } }

        /// <summary>True when the point is inside the box or on its faces.</summary>
        public bool Contains(Vector3 point)
        {
            return low.x <= point.x && point.x <= high.x
                && low.y <= point.y && point.y <= high.y
                && low.z <= point.z && point.z <= high.z;
        }
    }
}
