// Stand-in for the Unity engine (not Unity's code): time, keyboard input, PlayerPrefs kept in a file,
// resources registered by the host, the console log and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Only these twelve keys exist in this stub, unlike Unity's KeyCode, which covers the whole
    /// keyboard, mouse and joysticks with other numeric values.
    /// </summary>
    public enum KeyCode { A, D, E, Q, R, S, Escape, Return, UpArrow, DownArrow, LeftArrow, RightArrow }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public static class Time
    {
        internal const float Step = 0.02f;
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds times timeScale here, where Unity measures the
        /// real time of the last frame.
        /// </summary>
        public static float deltaTime { get { return Step * timeScale; } }
        public static float unscaledDeltaTime { get { return Step; } }
        public static float fixedDeltaTime { get { return Step; } }
    }

    public static class Application
    {
        public static string persistentDataPath { get { return Engine.dataPath; } }
    }

    public static class Input
    {
        internal static readonly HashSet<object> held = new HashSet<object>(), down = new HashSet<object>(), up = new HashSet<object>();
        internal static readonly HashSet<object> nextDown = new HashSet<object>(), nextUp = new HashSet<object>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetButton(string name) { return held.Contains(name); }
        public static bool GetButtonDown(string name) { return down.Contains(name); }
        public static bool GetButtonUp(string name) { return up.Contains(name); }
        public static float GetAxis(string name) { float v; axes.TryGetValue(name, out v); return v; }
        /// <summary>
        /// Always no joysticks in this stub; Unity lists the connected ones.
        /// </summary>
        public static string[] GetJoystickNames() { return new string[0]; }

        internal static void Press(object k) { if (held.Add(k)) nextDown.Add(k); }
        internal static void Release(object k) { if (held.Remove(k)) nextUp.Add(k); }
        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            down.UnionWith(nextDown); up.UnionWith(nextUp);
            nextDown.Clear(); nextUp.Clear();
        }
        internal static void Clear() { held.Clear(); down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear(); axes.Clear(); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                string file = FilePath;
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length < 3) continue;
                        string v = Uri.UnescapeDataString(p[2]);
                        values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                            : p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
                    }
                return values;
            }
        }

        static string FilePath { get { return Path.Combine(Engine.dataPath, "PlayerPrefs.txt"); } }

        /// <summary>
        /// Each set rewrites a text file under persistentDataPath at once, whereas Unity keeps
        /// these values in a platform store and writes them on PlayerPrefs.Save or on quit.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                lines.Add(type + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(v));
            }
            Directory.CreateDirectory(Engine.dataPath);
            File.WriteAllLines(FilePath, lines);
        }

        static T Get<T>(string key, T fallback)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : fallback;
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static string GetString(string key) { return Get(key, ""); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void DeleteAll() { Values.Clear(); if (File.Exists(FilePath)) File.Delete(FilePath); }
        internal static void Forget() { values = null; }
    }

    public class AsyncOperation { }

    public static class Resources
    {
        public static Object Load(string path) { Object o; Engine.resources.TryGetValue(path, out o); return o; }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(Convert.ToString(message, CultureInfo.InvariantCulture)); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; private set; }
        public int buildIndex { get; private set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return Engine.activeScene; }
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}
