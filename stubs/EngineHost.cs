// Stand-in for the Unity engine (Unity 4 API): the frame driver and the host's handles (scenes, prefabs, keys).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        class InvokeEntry { public MonoBehaviour mb; public string name; public float due, rate; }
        class TimedDestroy { public Object obj; public float due; }

        static List<GameObject> s_listObjects = new List<GameObject>();
        static List<Coroutine> s_listCoroutines = new List<Coroutine>();
        static List<InvokeEntry> s_listInvokes = new List<InvokeEntry>();
        static List<Object> s_listPendingDestroy = new List<Object>();
        static List<TimedDestroy> s_listTimedDestroy = new List<TimedDestroy>();
        internal static List<AsyncOperation> s_listAsync = new List<AsyncOperation>();
        internal static Dictionary<string, Object> s_dictAssets = new Dictionary<string, Object>();
        static Dictionary<string, Action> s_dictScenes = new Dictionary<string, Action>();
        static string s_strPendingLevel;
        static bool s_bInFrame;
        public static bool QuitCalled { get; internal set; }

        public static void Reset()
        {
            s_listObjects.Clear(); s_listCoroutines.Clear(); s_listInvokes.Clear();
            s_listPendingDestroy.Clear(); s_listTimedDestroy.Clear(); s_listAsync.Clear();
            s_dictAssets.Clear(); s_dictScenes.Clear();
            s_strPendingLevel = null; s_bInFrame = false; QuitCalled = false;
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0f;
            Time.timeScale = 1f; Time.frameCount = 0;
            Input.s_setKeys.Clear();
            Input.acceleration = Vector3.zero;
            PlayerPrefs.DeleteAll();
            Application.loadedLevelName = "";
            Screen.width = 1080; Screen.height = 1920; Screen.orientation = ScreenOrientation.Portrait;
            SystemInfo.supportsGyroscope = false;
            GUI.matrix = Matrix4x4.identity;
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
        }

        // One frame: Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, OnGUI, then the end of frame.
        public static void Step(float deltaTime = 1f / 60f)
        {
            s_bInFrame = true;
            Time.frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += deltaTime;

            List<Behaviour> list = Running();
            foreach (Behaviour b in list)
                if (!b.m_bStarted && b.Running) { b.m_bStarted = true; Messages.Call(b, "Start"); }
            // FixedUpdate is sent exactly once per Step, whatever deltaTime is. Unity instead runs
            // FixedUpdate on its fixed timestep, so one frame may call it zero, one or several
            // times.
            Send(list, "FixedUpdate");
            Send(list, "Update");

            foreach (InvokeEntry e in s_listInvokes.ToArray())
            {
                if (!s_listInvokes.Contains(e) || Time.time < e.due) continue;
                if (e.rate > 0f) e.due += e.rate; else s_listInvokes.Remove(e);
                if (!Messages.Call(e.mb, e.name)) Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called.");
            }
            foreach (Coroutine co in s_listCoroutines.ToArray())
            {
                if (co.m_bDone || Time.frameCount < co.m_iResumeFrame || Time.time < co.m_fResumeTime) continue;
                if (co.m_oWait is Coroutine && !((Coroutine)co.m_oWait).m_bDone) continue;
                if (co.m_oWait is AsyncOperation && !((AsyncOperation)co.m_oWait).isDone) continue;
                co.m_oWait = null;
                Advance(co);
            }
            s_listCoroutines.RemoveAll(c => c.m_bDone);

            Send(list, "LateUpdate");
            // OnGUI gets a single call per Step. Unity calls OnGUI once for each GUI event, so
            // each frame gets at least a layout pass and a repaint pass.
            Send(list, "OnGUI");

            foreach (TimedDestroy t in s_listTimedDestroy.ToArray())
                if (Time.time >= t.due) { s_listTimedDestroy.Remove(t); s_listPendingDestroy.Add(t.obj); }
            while (s_listPendingDestroy.Count > 0)
            {
                Object o = s_listPendingDestroy[0];
                s_listPendingDestroy.RemoveAt(0);
                DestroyNow(o);
            }
            s_bInFrame = false;
            foreach (AsyncOperation op in s_listAsync.ToArray())
            {
                op.m_iFrames++;
                // An asynchronous load always finishes on the fourth Step after it starts. Its
                // progress goes 0.3, 0.6 and 0.9 over the first three Steps, then the level loads
                // and progress becomes 1. In Unity, progress follows the actual loading work.
                if (op.m_iFrames <= 3) { op.progress = Math.Min(0.9f, 0.3f * op.m_iFrames); continue; }
                s_listAsync.Remove(op);
                LoadNow(op.m_strLevel);
                op.isDone = true;
                op.progress = 1f;
            }
            if (s_strPendingLevel != null)
            {
                string level = s_strPendingLevel;
                s_strPendingLevel = null;
                LoadNow(level);
            }
            Input.s_setKeys.Clear();
        }

        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            for (float t = 0f; t < seconds - deltaTime * 0.001f; t += deltaTime) Step(deltaTime);
        }

        // Takes the object and its children out of the scene as an asset that Resources.Load finds.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            MakeAsset(prefab.transform);
            s_dictAssets[path] = prefab;
        }
        static void MakeAsset(Transform t)
        {
            GameObject go = t.gameObject;
            go.m_bAsset = true;
            go.m_bLive = false;
            s_listObjects.Remove(go);
            foreach (Component c in go.m_listComp) if (c is Behaviour) ((Behaviour)c).m_bEnableSent = false;
            foreach (Transform c in t.m_listChildren) MakeAsset(c);
        }

        public static void RegisterScene(string name, Action build) { s_dictScenes[name] = build; }

        public static void PressKey(KeyCode key) { Input.s_setKeys.Add(key); }

        internal static void LoadLevel(string name)
        {
            if (!s_dictScenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
            if (s_bInFrame) s_strPendingLevel = name; else LoadNow(name);
        }
        static void LoadNow(string name)
        {
            Action build;
            if (!s_dictScenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
            foreach (GameObject go in s_listObjects.ToArray())
                if (!go.m_bDestroyed && go.transform.parent == null) DestroyNow(go);
            Application.loadedLevelName = name;
            build();
        }

        internal static void AddSceneObject(GameObject go) { s_listObjects.Add(go); }
        internal static GameObject[] SceneObjects() { return s_listObjects.ToArray(); }

        static List<Behaviour> Running()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in s_listObjects.ToArray())
                if (go.m_bLive)
                    foreach (Component c in go.m_listComp.ToArray()) if (c is Behaviour) list.Add((Behaviour)c);
            return list;
        }
        static void Send(List<Behaviour> list, string message)
        {
            foreach (Behaviour b in list) if (b.m_bStarted && b.Running) Messages.Call(b, message);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            // Outside Step, a zero delay destroys the object at once. Unity always puts actual
            // destruction off until after the current Update loop.
            if (t > 0f) s_listTimedDestroy.Add(new TimedDestroy { obj = obj, due = Time.time + t });
            else if (s_bInFrame) { if (!s_listPendingDestroy.Contains(obj)) s_listPendingDestroy.Add(obj); }
            else DestroyNow(obj);
        }
        // Sends OnDisable and OnDestroy (children included) and removes the object.
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.m_bDying = true;
                go.transform.RefreshLive();
                Transform p = go.transform.parent;
                if (p != null) p.m_listChildren.RemoveAll(t => ReferenceEquals(t, go.m_trs));
                Bury(go.transform);
                return;
            }
            Component c = obj as Component;
            if (c != null && c.m_go != null)
            {
                if (c is Transform) { DestroyNow(c.m_go); return; }
                if (c is Behaviour && ((Behaviour)c).m_bEnableSent) { ((Behaviour)c).m_bEnableSent = false; Messages.Call(c, "OnDisable"); }
                EndComponent(c);
                c.m_go.m_listComp.RemoveAll(x => ReferenceEquals(x, c));
                return;
            }
            obj.m_bDestroyed = true;
        }
        static void Bury(Transform t)
        {
            foreach (Component c in t.gameObject.m_listComp.ToArray()) EndComponent(c);
            foreach (Transform ch in t.m_listChildren.ToArray()) Bury(ch);
            s_listObjects.Remove(t.gameObject);
            t.gameObject.m_bDestroyed = true;
        }
        static void EndComponent(Component c)
        {
            if (c is Behaviour && ((Behaviour)c).m_bAwoken) Messages.Call(c, "OnDestroy");
            if (c is MonoBehaviour)
            {
                StopCoroutines((MonoBehaviour)c);
                s_listInvokes.RemoveAll(e => e.mb == c);
            }
            c.m_bDestroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!mb.gameObject.m_bLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_oOwner = mb };
            co.m_stack.Push(routine);
            s_listCoroutines.Add(co);
            Advance(co);
            return co;
        }
        // Runs the coroutine to its next yield and records what it waits for.
        static void Advance(Coroutine co)
        {
            while (!co.m_bDone)
            {
                IEnumerator top = co.m_stack.Peek();
                if (!top.MoveNext())
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) co.m_bDone = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.m_stack.Push((IEnumerator)y); continue; }
                co.m_iResumeFrame = Time.frameCount + 1;
                // Any yielded value other than WaitForSeconds, a Coroutine, an AsyncOperation or a
                // nested IEnumerator resumes on the next Step. So WaitForFixedUpdate and
                // WaitForEndOfFrame behave like null here, unlike in Unity, where
                // WaitForEndOfFrame resumes later in the same frame.
                co.m_fResumeTime = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).m_fSeconds : 0f;
                co.m_oWait = y is Coroutine || y is AsyncOperation ? y : null;
                return;
            }
        }
        internal static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine co in s_listCoroutines) if (co.m_oOwner.m_go == go) co.m_bDone = true;
        }
        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine co in s_listCoroutines) if (co.m_oOwner == mb) co.m_bDone = true;
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            s_listInvokes.Add(new InvokeEntry { mb = mb, name = name, due = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            s_listInvokes.RemoveAll(e => e.mb == mb && (name == null || e.name == name));
        }
    }
}
