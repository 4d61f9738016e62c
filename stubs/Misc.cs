// Stand-in for the Unity engine (Unity 4 API): Debug, PlayerPrefs, Screen, SystemInfo, Camera, RenderSettings, GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
    }

    // Saved values, kept in memory.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_dict = new Dictionary<string, object>();
        static T Get<T>(string key, T def) { object v; return s_dict.TryGetValue(key, out v) && v is T ? (T)v : def; }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { s_dict[key] = value; }
        public static void SetFloat(string key, float value) { s_dict[key] = value; }
        public static void SetString(string key, string value) { s_dict[key] = value; }
        public static void DeleteKey(string key) { s_dict.Remove(key); }
        public static void DeleteAll() { s_dict.Clear(); }
        /// <summary>
        /// Unlike Unity's Save, which writes the preferences to disk, this does nothing.
        /// </summary>
        public static void Save() { }
    }

    public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

    public static class Screen
    {
        // Settable by the host.
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        static ScreenOrientation s_euOrientation = ScreenOrientation.Portrait;
        // Turning between portrait and landscape swaps width and height, as a device does.
        public static ScreenOrientation orientation
        {
            get { return s_euOrientation; }
            set
            {
                if ((value == ScreenOrientation.LandscapeLeft) != (width > height)) { int w = width; width = height; height = w; }
                s_euOrientation = value;
            }
        }
    }

    public static class SystemInfo
    {
        // Settable by the host.
        public static bool supportsGyroscope { get; set; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>
        /// Read-only here and always the screen's width over its height, while a Unity script can
        /// set a camera's aspect.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // The first active, enabled camera.
        public static Camera main
        {
            get
            {
                // No tag is checked, while Unity's Camera.main returns the first enabled camera
                // tagged MainCamera.
                foreach (GameObject go in EngineHost.SceneObjects())
                    if (go.activeInHierarchy)
                        foreach (Component c in go.m_listComp) if (c is Camera && ((Camera)c).enabled && !c.m_bDestroyed) return (Camera)c;
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }

        float Focal { get { return 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = Focal;
            return new Vector3((v.x * f / aspect / v.z + 1f) * 0.5f * Screen.width, (v.y * f / v.z + 1f) * 0.5f * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float f = Focal, z = s.z;
            Vector3 v = new Vector3((s.x / Screen.width * 2f - 1f) * z * aspect / f, (s.y / Screen.height * 2f - 1f) * z / f, z);
            return transform.position + transform.rotation * v;
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        /// <summary>
        /// Draws nothing, while Unity draws the texture into the given rectangle during OnGUI.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true, float imageAspect = 0f) { }
    }
}
