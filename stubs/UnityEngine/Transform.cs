// Stand-in for Unity's Transform: a parent/child hierarchy with local and world pose, written
// from what src/ calls, not from Unity.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform mParent;
        internal readonly List<Transform> Children = new List<Transform>();
        /// <summary>
        /// Pose parts are public fields in this stub, where Unity has properties.
        /// </summary>
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void TakeOver(Transform old)
        {
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
            mParent = old.mParent;
            if (mParent != null) mParent.Children[mParent.Children.IndexOf(old)] = this;
            foreach (Transform child in old.Children) { child.mParent = this; Children.Add(child); }
            old.Children.Clear();
        }

        internal void CopyLocalPose(Transform from)
        {
            localPosition = from.localPosition;
            localRotation = from.localRotation;
            localScale = from.localScale;
        }

        internal void CopyPose(Transform from)
        {
            position = from.position;
            rotation = from.rotation;
            localScale = from.lossyScale;
        }

        public Transform parent
        {
            get { return mParent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == mParent) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            SetParentQuiet(newParent);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 parentScale = mParent == null ? Vector3.one : mParent.lossyScale;
                localScale = new Vector3(Div(scale.x, parentScale.x), Div(scale.y, parentScale.y), Div(scale.z, parentScale.z));
            }
            bool now = gameObject.activeInHierarchy;
            if (!was && now) PlayerLoop.Activate(gameObject);
            else if (was && !now) PlayerLoop.Deactivate(gameObject);
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        internal void SetParentQuiet(Transform newParent)
        {
            if (mParent != null) mParent.Children.Remove(this);
            else PlayerLoop.Roots.Remove(this);
            mParent = newParent;
            if (mParent != null) mParent.Children.Add(this);
            else PlayerLoop.Roots.Add(this);
        }

        public Vector3 position
        {
            get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
            set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return mParent == null ? localRotation : Quaternion.Compose(mParent.rotation, localRotation); }
            set { localRotation = mParent == null ? value : Quaternion.Compose(Quaternion.Inverse(mParent.rotation), value); }
        }

        /// <summary>Sets the local rotation from angles in degrees; src/ never reads them back.</summary>
        public Vector3 localEulerAngles
        {
            set { localRotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// This is internal here; Unity's lossyScale is public.
        /// </summary>
        internal Vector3 lossyScale
        {
            get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
            return mParent == null ? p : mParent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = mParent == null ? point : mParent.InverseTransformPoint(point);
            p = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(Div(p.x, localScale.x), Div(p.y, localScale.y), Div(p.z, localScale.z));
        }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 dir = worldPosition - position;
            if (dir.sqrMagnitude > 0) rotation = Quaternion.LookRotation(dir, worldUp);
        }

        public int childCount { get { return Children.Count; } }
        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
        /// throws UnityException.
        /// </summary>
        public Transform GetChild(int index) { return Children[index]; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.Children) if (child.name == part) { next = child; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        void SetSiblingIndex(int index)
        {
            List<Transform> list = mParent == null ? PlayerLoop.Roots : mParent.Children;
            list.Remove(this);
            list.Insert(System.Math.Clamp(index, 0, list.Count), this);
        }

        /// <summary>The children as they are now, so that the loop may move or destroy them.</summary>
        IEnumerator IEnumerable.GetEnumerator() { return new List<Transform>(Children).GetEnumerator(); }
    }
}

namespace UnityEngine
{
    /// <summary>A UI transform; the rest of its members stand with the UI stand-in.</summary>
    public partial class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}
