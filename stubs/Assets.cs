// Stand-in for the Unity engine (Unity 4 API): Instantiate's cloning, Resources, Application, assets, Animation, AnimationCurve.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    // Object.Instantiate: copies a hierarchy, pointing references inside it at the clones.
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly HashSet<string> s_setSkip = new HashSet<string> { "m_bDestroyed", "m_bAwoken", "m_bEnableSent", "m_bStarted" };

        internal static Object Clone(Object original, bool? placed, Vector3 pos, Quaternion rot)
        {
            if (original == null) return null;
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (src == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = Build(src, map);
            foreach (KeyValuePair<object, object> kv in map)
                if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map);
            Transform t = root.transform;
            t.parent = null;
            t.position = placed.HasValue ? pos : src.transform.position;
            t.rotation = placed.HasValue ? rot : src.transform.rotation;
            root.name = src.name + "(Clone)";
            Register(t);
            t.RefreshLive();
            return original is GameObject ? root : (Object)map[original];
        }
        static GameObject Build(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(true);
            map[src] = go;
            go.name = src.name; go.layer = src.layer; go.isStatic = src.isStatic;
            go.m_bActiveSelf = src.m_bActiveSelf;
            foreach (Component c in src.m_listComp)
            {
                if (c.m_bDestroyed) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = cc;
                go.m_listComp.Add(cc);
                if (cc is Transform) go.m_trs = (Transform)cc;
            }
            foreach (Transform ch in src.transform.m_listChildren) Build(ch.gameObject, map);
            return go;
        }
        static void Register(Transform t)
        {
            EngineHost.AddSceneObject(t.gameObject);
            foreach (Transform c in t.m_listChildren) Register(c);
        }
        // Engine fields are all copied; the game's fields as Unity serializes them (public or
        // [SerializeField]; values, Objects, arrays, Lists, [Serializable] classes).
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (s_setSkip.Contains(f.Name)) continue;
                    if (t.Assembly != engine && !Serialized(f)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            if (to is Animation) ((Animation)to).CopyStates();
        }
        static readonly MethodInfo s_miCopy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal static object Shallow(object v) { return s_miCopy.Invoke(v, null); }
        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) return false;
            Type t = f.FieldType;
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
                || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || Custom(t);
        }
        static bool Custom(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System.") && !typeof(Delegate).IsAssignableFrom(t);
        }
        static object Remap(object v, Dictionary<object, object> map)
        {
            object r;
            if (v is Object) return map.TryGetValue(v, out r) ? r : v;
            if (v is Array)
            {
                Array a = (Array)((Array)v).Clone();
                if (a.Rank == 1) for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            if (v is IList && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(v.GetType());
                foreach (object o in (IList)v) l.Add(Remap(o, map));
                return l;
            }
            if (v is AnimationCurve) return new AnimationCurve(((AnimationCurve)v).keys);
            // A [Serializable] class value is copied shallowly here, so arrays and Lists inside it
            // stay shared with the original and Object references in it still point at the source
            // hierarchy, unlike Unity, which serializes such classes field by field into the
            // clone.
            if (v != null && Custom(v.GetType())) return Shallow(v);
            return v;
        }
    }

    public partial class Object
    {
        internal virtual Object CloneAsset()
        {
            Object o = (Object)MemberwiseClone();
            o.m_bDestroyed = false;
            return o;
        }
    }

    public static class Resources
    {
        // A registered prefab, a TextAsset file, a blank object of the asked type, or a blank placeholder GameObject.
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            Object o;
            if (EngineHost.s_dictAssets.TryGetValue(path, out o) && type.IsInstanceOfType(o)) return o;
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                if (type == typeof(TextAsset)) return null;
            }
            // A path with no registered asset falls through to a new blank object cached under
            // path and type, so asking for a GameObject never gives null here, unlike Unity, whose
            // Resources.Load returns null for a missing asset.
            string key = path + "|" + type.Name;
            if (EngineHost.s_dictAssets.TryGetValue(key, out o)) return o;
            string name = Path.GetFileName(path);
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                GameObject go = new GameObject(name);
                EngineHost.RegisterPrefab(key, go);
                return go;
            }
            if (type.IsAbstract) return null;
            o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            EngineHost.s_dictAssets[key] = o;
            return o;
        }
        /// <summary>
        /// Unloads nothing and returns an operation already done, unlike Unity, which frees unused
        /// assets over the following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
    }

    public class TextAsset : Object
    {
        string m_strText;
        public TextAsset() { m_strText = ""; }
        internal TextAsset(string text) { m_strText = text; }
        public string text { get { return m_strText; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string m_strLevel;
        internal int m_iFrames;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) { EngineHost.LoadLevel(name); }
        // The host ends its frame loop once this is set.
        public static void Quit() { EngineHost.QuitCalled = true; }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { m_strLevel = name };
            EngineHost.s_listAsync.Add(op);
            return op;
        }
    }

    public class Texture : Object
    {
        public int width, height;
        protected Texture() { }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Shader : Object { Shader() { } }
    public class Material : Object
    {
        Dictionary<string, object> m_dictProps = new Dictionary<string, object>();
        public Texture mainTexture;
        /// <summary>
        /// The shader argument is ignored in this stub, unlike Unity, where the material uses it.
        /// </summary>
        public Material(Shader shader) { }
        public Material(Material source)
        {
            name = source.name; mainTexture = source.mainTexture;
            m_dictProps = new Dictionary<string, object>(source.m_dictProps);
        }
        internal override Object CloneAsset() { return new Material(this); }
        public void SetFloat(string prop, float value) { m_dictProps[prop] = value; }
        public float GetFloat(string prop) { object v; return m_dictProps.TryGetValue(prop, out v) && v is float ? (float)v : 0f; }
    }
    public class Mesh : Object
    {
        Vector3[] m_arrVertices = new Vector3[0];
        public Vector3[] vertices { get { return (Vector3[])m_arrVertices.Clone(); } set { m_arrVertices = (Vector3[])value.Clone(); } }
    }
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }
    public class Renderer : Component
    {
        Material m_oShared;
        bool m_bInstanced;
        public bool enabled = true;
        public Material sharedMaterial
        {
            get { if (m_oShared == null) m_oShared = new Material((Shader)null) { name = "Default-Diffuse" }; return m_oShared; }
            set { m_oShared = value; m_bInstanced = false; }
        }
        // As the engine does: the first access makes a copy for this renderer.
        public Material material
        {
            get
            {
                if (!m_bInstanced) { m_oShared = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; m_bInstanced = true; }
                return m_oShared;
            }
            set { m_oShared = value; m_bInstanced = true; }
        }
    }
    public class MeshRenderer : Renderer { }

    public class AnimationClip : Object
    {
        // Host side: the length of the clip in seconds.
        public float length { get; set; }
    }

    public class AnimationState
    {
        internal string name;
        internal AnimationClip clip;
        internal bool enabled;
        public float speed = 1f, time;
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
    }

    public class Animation : Behaviour
    {
        List<AnimationState> m_listStates = new List<AnimationState>();

        public AnimationState this[string name] { get { return m_listStates.Find(s => s.name == name); } }
        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = this[newName];
            if (s == null) { s = new AnimationState { name = newName }; m_listStates.Add(s); }
            s.clip = clip;
        }
        public bool isPlaying { get { return m_listStates.Exists(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState o in m_listStates) if (o != s) o.enabled = false;
            if (!s.enabled) s.time = 0f;
            s.enabled = true;
            return true;
        }
        /// <summary>
        /// Both overloads switch at once and ignore any fade length, unlike Unity, which blends
        /// from the playing states into the named one over time.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }

        internal void CopyStates()
        {
            List<AnimationState> list = new List<AnimationState>();
            foreach (AnimationState s in m_listStates) list.Add((AnimationState)Cloner.Shallow(s));
            m_listStates = list;
        }
        // States stop at their length.
        void Update()
        {
            foreach (AnimationState s in m_listStates)
            {
                if (!s.enabled) continue;
                s.time += Time.deltaTime * s.speed;
                if (s.time >= s.length) { s.enabled = false; s.time = 0f; }
            }
        }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        List<Keyframe> m_listKeys = new List<Keyframe>();
        public AnimationCurve(params Keyframe[] keys) { foreach (Keyframe k in keys) AddKey(k); }
        public Keyframe[] keys { get { return m_listKeys.ToArray(); } set { m_listKeys.Clear(); foreach (Keyframe k in value) AddKey(k); } }
        public int length { get { return m_listKeys.Count; } }
        public Keyframe this[int index] { get { return m_listKeys[index]; } }
        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }
        public int AddKey(Keyframe key)
        {
            int i = 0;
            while (i < m_listKeys.Count && m_listKeys[i].time < key.time) i++;
            if (i < m_listKeys.Count && m_listKeys[i].time == key.time) return -1;
            m_listKeys.Insert(i, key);
            return i;
        }
        // Hermite between keys with their tangents, as the engine does; clamped outside.
        public float Evaluate(float time)
        {
            int n = m_listKeys.Count;
            if (n == 0) return 0f;
            if (time <= m_listKeys[0].time) return m_listKeys[0].value;
            if (time >= m_listKeys[n - 1].time) return m_listKeys[n - 1].value;
            int i = 1;
            while (m_listKeys[i].time < time) i++;
            Keyframe a = m_listKeys[i - 1], b = m_listKeys[i];
            float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * a.outTangent * dt
                + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * b.inTangent * dt;
        }
    }
}
