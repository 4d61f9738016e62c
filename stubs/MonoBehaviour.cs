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
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> s_setKeys = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return s_setKeys.Contains(key); }
        // The device's tilt; settable by the host.
        public static Vector3 acceleration { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Home = 278, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
