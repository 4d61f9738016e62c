// Stand-in for the Unity engine (Unity 4 API): Object, GameObject, Component, Behaviour, messages by name, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class Object
    {
        string m_strName = "";
        internal bool m_bDestroyed;
        public virtual string name { get { return m_strName; } set { m_strName = value; } }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return (object)o == null || o.m_bDestroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, true, position, rotation);
        }
        public static void Destroy(Object obj) { EngineHost.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { EngineHost.Destroy(obj, t); }
        public static Object[] FindObjectsOfType(Type t)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (t.IsAssignableFrom(typeof(GameObject))) list.Add(go);
                foreach (Component c in go.m_listComp) if (t.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }
    }

    /// <summary>
    /// Only Cube is defined, while Unity also offers Sphere, Capsule, Cylinder, Plane and Quad.
    /// </summary>
    public enum PrimitiveType { Cube }

    public sealed class GameObject : Object
    {
        internal List<Component> m_listComp = new List<Component>();
        internal bool m_bActiveSelf = true, m_bLive, m_bAsset, m_bDying;
        internal Transform m_trs;
        /// <summary>
        /// A plain field with no range check, while Unity's layer setter accepts only 0 to 31.
        /// </summary>
        public int layer;
        public bool isStatic;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_trs = new Transform();
            AttachComponent(m_trs);
            EngineHost.AddSceneObject(this);
            m_bLive = true;
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(bool clone) { }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_trs; } }
        public bool activeSelf { get { return m_bActiveSelf; } }
        public bool activeInHierarchy { get { return m_bLive; } }
        public bool active { get { return m_bLive; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            if (m_bActiveSelf == value) return;
            m_bActiveSelf = value;
            m_trs.RefreshLive();
        }
        public void SetActiveRecursively(bool state)
        {
            m_bActiveSelf = state;
            foreach (Transform c in m_trs.m_listChildren.ToArray()) c.gameObject.SetActiveRecursively(state);
            m_trs.RefreshLive();
        }
        internal void AttachComponent(Component c)
        {
            c.m_go = this;
            c.name = name;
            m_listComp.Add(c);
            if (c is Transform) m_trs = (Transform)c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            AttachComponent(c);
            if (m_bLive) Messages.Wake(c);
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(Type t)
        {
            foreach (Component c in m_listComp) if (!c.m_bDestroyed && t.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponentInChildren<T>() where T : class { return GetComponentInChildren(typeof(T)) as T; }
        public Component GetComponentInChildren(Type t)
        {
            if (!m_bActiveSelf) return null;
            Component c = GetComponent(t);
            if (c != null) return c;
            foreach (Transform ch in m_trs.m_listChildren)
            {
                c = ch.gameObject.GetComponentInChildren(t);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool includeInactive) where T : class
        {
            if (!includeInactive && !m_bActiveSelf) return;
            foreach (Component c in m_listComp) if (!c.m_bDestroyed && c is T) list.Add(c as T);
            foreach (Transform ch in m_trs.m_listChildren) ch.gameObject.Collect(list, includeInactive);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        public void SendMessage(string methodName, object value)
        {
            if (!m_bLive) return;
            bool bFound = false;
            foreach (Component c in m_listComp.ToArray())
                if (c is MonoBehaviour && !c.m_bDestroyed) bFound |= Messages.Call(c, methodName, value);
            if (!bFound)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            // The mesh is empty here and no material is set, while Unity's cube primitive gets a
            // built-in cube mesh and a default material.
            go.AddComponent<MeshFilter>().sharedMesh = new Mesh();
            go.AddComponent<MeshRenderer>();
            go.AddComponent<BoxCollider>();
            return go;
        }
        // Active scene objects only; "a/b" looks down a path from a root object.
        public static GameObject Find(string name)
        {
            // Trimming the leading slash lets "/Hand" match a child object too, while in Unity a
            // leading slash limits the first name to root objects.
            string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                if (!go.m_bLive || go.name != parts[0]) continue;
                if (parts.Length == 1) return go;
                if (go.transform.parent != null) continue;
                Transform t = go.transform.FindChild(parts[1]);
                if (t != null && t.gameObject.m_bLive) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_go;
        public GameObject gameObject { get { return m_go; } }
        public Transform transform { get { return m_go == null ? null : m_go.transform; } }
        public override string name { get { return m_go != null ? m_go.name : base.name; } set { if (m_go != null) m_go.name = value; else base.name = value; } }
        public Renderer renderer { get { return m_go.renderer; } }
        public Rigidbody rigidbody { get { return m_go.rigidbody; } }
        public Animation animation { get { return m_go.animation; } }
        public Collider collider { get { return m_go.collider; } }
        public T GetComponent<T>() where T : class { return m_go.GetComponent<T>(); }
        public Component GetComponent(Type t) { return m_go.GetComponent(t); }
        public T GetComponentInChildren<T>() where T : class { return m_go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return m_go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return m_go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { m_go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_go.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool m_bEnabled = true;
        internal bool m_bAwoken, m_bEnableSent, m_bStarted;
        public bool enabled
        {
            get { return m_bEnabled; }
            set
            {
                if (m_bEnabled == value) return;
                m_bEnabled = value;
                if (m_go != null && m_go.m_bLive && m_bAwoken && !m_bDestroyed) Messages.SyncEnable(this);
            }
        }
        internal bool Running { get { return m_bEnabled && !m_bDestroyed && m_go != null && m_go.m_bLive; } }
    }

    // Engine messages found by name through reflection (private and inherited included).
    internal static class Messages
    {
        static Dictionary<(Type, string), MethodInfo> s_dictCache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo Find(Type t, string name)
        {
            var key = (t, name);
            MethodInfo mi;
            if (s_dictCache.TryGetValue(key, out mi)) return mi;
            for (Type k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && mi == null; k = k.BaseType)
                foreach (MethodInfo m in k.GetMethods(Flags))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) { mi = m; break; }
            s_dictCache[key] = mi;
            return mi;
        }
        internal static bool Call(object target, string name, object arg = null)
        {
            MethodInfo mi = Find(target.GetType(), name);
            if (mi == null) return false;
            object ret;
            try
            {
                ret = mi.Invoke(target, mi.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (ret is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)ret);
            return true;
        }
        // A component on a live object: Awake once, then OnEnable if enabled.
        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.m_bDestroyed) return;
            if (!b.m_bAwoken)
            {
                b.m_bAwoken = true;
                Call(b, "Awake");
            }
            SyncEnable(b);
        }
        internal static void SyncEnable(Behaviour b)
        {
            bool on = b.Running;
            if (on == b.m_bEnableSent) return;
            b.m_bEnableSent = on;
            Call(b, on ? "OnEnable" : "OnDisable");
        }
    }
}
