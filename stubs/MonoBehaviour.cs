// Stand-in for the Unity engine (Unity 4 API): MonoBehaviour with Invoke and coroutines, Time, Input, KeyCode, attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { EngineHost.StopCoroutines(this); }
        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineHost.CancelInvoke(this, null); }
        public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_oOwner;
        internal Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_oWait;
        internal int m_iResumeFrame;
        internal float m_fResumeTime;
        internal bool m_bDone;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_fSeconds;
        public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
        public static float realtimeSinceStartup { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and internal here, while Unity's Time.fixedDeltaTime is public and
        /// settable with the same default.
        /// </summary>
        internal const float fixedDeltaTime = 0.02f;
        internal static int frameCount;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> s_setKeys = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return s_setKeys.Contains(key); }
        // The device's tilt; settable by the host.
        public static Vector3 acceleration { get; set; }
    }

    /// <summary>
    /// Only Escape is defined, while Unity's KeyCode has a member for every key.
    /// </summary>
    public enum KeyCode { Escape = 27 }

    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
