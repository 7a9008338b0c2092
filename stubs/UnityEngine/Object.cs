// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour and the serialization attributes): written from what src/ calls, not from Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute { public ContextMenu(string name) { } }

    public class Object
    {
        string objectName = "";
        [NonSerialized] internal bool destroyed;

        public string name { get { return NameOf(); } set { SetName(value); } }
        internal virtual string NameOf() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            GameObject copy = Cloner.Clone(source, parent);
            if (original is GameObject) return (T)(Object)copy;
            return (T)(Object)copy.GetComponent(original.GetType());
        }

        /// <summary>
        /// Unity only marks an object for destruction and removes it after the current frame's
        /// updates, so until then it still compares as non-null. This stub destroys at once: the
        /// destroyed flag is set before Destroy returns, so the object already compares equal to
        /// null.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Transform t) t.gameObject.DestroyNow();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
            else obj.destroyed = true;
        }

    }

    /// <summary>Copies a hierarchy: its serialized fields, with references inside the copy pointing at the copy.</summary>
    static class Cloner
    {
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyObjects(source, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            copy.transform.SetParent(parent, false);
            if (parent == null) copy.transform.CopyPose(source.transform);
            else copy.transform.CopyLocalPose(source.transform);
            copy.ActivateIfNeeded();
            return copy;
        }

        static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
        {
            // Unity appends "(Clone)" to the name of the root object it instantiates. This stub
            // gives every copy, root included, the source's name unchanged, so a lookup by name
            // can match either the original or the copy.
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActiveQuiet(source.activeSelf);
            map[source] = copy;
            if (source.transform is RectTransform) copy.AddComponentQuiet(typeof(RectTransform));
            map[source.transform] = copy.transform;
            copy.transform.CopyLocalPose(source.transform);
            foreach (Component c in source.Components)
            {
                if (c is Transform) continue;
                map[c] = copy.AddComponentQuiet(c.GetType());
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CopyObjects(child.gameObject, map);
                childCopy.transform.SetParentQuiet(copy.transform);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
                    if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!stub && typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Unity serializes fields that hold plain [Serializable] class instances by value, so
            // a clone gets its own instances. Here any value that is not a Unity Object, an array
            // or a generic list is returned as is, so the source and the copy share that instance.
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        Transform mTransform;
        bool activeSelfFlag = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            mTransform = new Transform();
            mTransform.Attach(this);
            Components.Add(mTransform);
            PlayerLoop.Roots.Add(mTransform);
            foreach (Type type in components) AddComponent(type);
        }

        public Transform transform { get { return mTransform; } }
        public GameObject gameObject { get { return this; } }
        internal bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfFlag && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
        }
        internal void SetActiveQuiet(bool value) { activeSelfFlag = value; }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (!was && now) PlayerLoop.Activate(this);
            else if (was && !now) PlayerLoop.Deactivate(this);
        }

        internal void ActivateIfNeeded()
        {
            if (activeInHierarchy) PlayerLoop.Activate(this);
        }

        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (Transform root in PlayerLoop.Roots.ToArray())
            {
                Transform found = FindNamed(root, parts[0]);
                if (found == null) continue;
                Transform t = parts.Length == 1 ? found : found.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        static Transform FindNamed(Transform t, string name)
        {
            if (!t.gameObject.activeInHierarchy) return null;
            if (t.name == name) return t;
            foreach (Transform child in t)
            {
                Transform found = FindNamed(child, name);
                if (found != null) return found;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            Component c = AddComponentQuiet(type);
            if (activeInHierarchy && c is Behaviour b) PlayerLoop.Activate(b);
            return c;
        }

        internal Component AddComponentQuiet(Type type)
        {
            if (type == typeof(RectTransform) && !(mTransform is RectTransform))
            {
                var rect = new RectTransform();
                rect.Attach(this);
                rect.TakeOver(mTransform);
                Components[Components.IndexOf(mTransform)] = rect;
                int rootIndex = PlayerLoop.Roots.IndexOf(mTransform);
                if (rootIndex >= 0) PlayerLoop.Roots[rootIndex] = rect;
                mTransform = rect;
                return rect;
            }
            if (type == typeof(Transform)) return mTransform;
            var component = (Component)Activator.CreateInstance(type, true);
            component.Attach(this);
            Components.Add(component);
            if (component is Behaviour behaviour) PlayerLoop.Register(behaviour);
            return component;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is Behaviour b) PlayerLoop.Destroyed(b);
            Components.Remove(c);
            c.destroyed = true;
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) PlayerLoop.Deactivate(this);
            foreach (Transform child in new List<Transform>(transform.Children)) child.gameObject.DestroyNow();
            foreach (Component c in Components.ToArray())
            {
                if (c is Behaviour b) PlayerLoop.Destroyed(b);
                c.destroyed = true;
            }
            transform.SetParentQuiet(null);
            PlayerLoop.Roots.Remove(transform);
            destroyed = true;
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.GetComponentsInChildren<T>(includeInactive); }

        /// <summary>Calls the named method, when it has one, on each MonoBehaviour of the object.</summary>
        internal void SendMessage(string methodName, object value)
        {
            foreach (Component c in Components.ToArray())
                if (c is MonoBehaviour mb) PlayerLoop.Invoke(mb, methodName, value);
        }
    }

    public class Component : Object
    {
        GameObject owner;
        internal void Attach(GameObject go) { owner = go; }
        internal override string NameOf() { return owner == null ? base.NameOf() : owner.name; }
        internal override void SetName(string value) { if (owner == null) base.SetName(value); else owner.name = value; }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        internal bool CompareTag(string t) { return owner.tag == t; }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(transform, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.Components) if (c is T found) list.Add(found);
            foreach (Transform child in t) Collect(child, includeInactive, list);
        }
        /// <summary>
        /// Unity's GetComponentInParent&lt;T&gt;() without an argument returns only components on
        /// active objects. This walk checks every object up to the root, whatever its active state.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        [NonSerialized] internal bool awoken, started, live;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (destroyed || gameObject == null || !gameObject.activeInHierarchy) return;
                if (value) PlayerLoop.Activate(this);
                else PlayerLoop.Disable(this);
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waitingFor;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame { }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
    }
}
