// Stand-in for the Unity engine (UnityEngine): time, logging, scenes, Resources, PlayerPrefs (kept in a
// file), the input device and the coroutine yield types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime = Engine.FrameTime;
        static float scale = 1f;

        public static float timeScale
        {
            get { return scale; }
            set { scale = Mathf.Max(0f, value); }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
        public static void LogException(Exception exception) { Engine.Log("Exception: " + exception); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;
        public static bool isEditor { get { return Engine.IsEditor; } }

        /// <summary>Ends the player's run: the host stops when it sees Engine.HasQuit.</summary>
        public static void Quit() { Engine.HasQuit = true; }

        /// <summary>The level is loaded at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name, null); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.RequestLoad(name, op);
            return op;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { "", ".txt", ".json", ".bytes", ".xml", ".csv" };

        internal static void Clear() { cache.Clear(); }

        /// <summary>A prefab the host registered, else a file of the Resources folder, else null.</summary>
        public static Object Load(string path)
        {
            GameObject prefab = Engine.LoadPrefab(path);
            if (prefab != null) return prefab;
            if (cache.TryGetValue(path, out Object cached)) return cached;
            string file = FindFile(path);
            if (file == null) return null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileName(path);
            Object asset;
            if (textExtensions.Contains(ext)) asset = new TextAsset(File.ReadAllText(file)) { name = name };
            else asset = new Texture2D(1, 1) { name = name };
            return cache[path] = asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            Object asset = Load(path);
            if (typeof(T) == typeof(Sprite) && asset is Texture2D texture)
            {
                string key = path + "#sprite";
                if (!cache.TryGetValue(key, out Object sprite)) cache[key] = sprite = new Sprite(texture);
                return (T)sprite;
            }
            return asset as T;
        }

        static string FindFile(string path)
        {
            string full = Path.Combine(Engine.ResourcesPath, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(full);
            // A path that includes the file extension also matches here. Unity's Resources.Load
            // expects the path without its extension.
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileName(f) == name || Path.GetFileNameWithoutExtension(f) == name);
        }
    }

    public static class PlayerPrefs
    {
        internal static string path;
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        static Dictionary<string, float> floats = new Dictionary<string, float>();
        static Dictionary<string, string> strings = new Dictionary<string, string>();

        class Store
        {
            public Dictionary<string, int> ints { get; set; }
            public Dictionary<string, float> floats { get; set; }
            public Dictionary<string, string> strings { get; set; }
        }

        internal static void Open(string file)
        {
            path = file;
            ints = new Dictionary<string, int>();
            floats = new Dictionary<string, float>();
            strings = new Dictionary<string, string>();
            if (file == null || !File.Exists(file)) return;
            Store s = JsonSerializer.Deserialize<Store>(File.ReadAllText(file));
            if (s == null) return;
            ints = s.ints ?? ints;
            floats = s.floats ?? floats;
            strings = s.strings ?? strings;
        }

        /// <summary>Every change is written at once, so values survive a restart.</summary>
        public static void Save()
        {
            if (path == null) return;
            File.WriteAllText(path, JsonSerializer.Serialize(new Store { ints = ints, floats = floats, strings = strings }));
        }

        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return strings.TryGetValue(key, out string v) ? v : defaultValue; }
        /// <summary>
        /// Each setter here writes the whole store to the file at once. Unity keeps changes in
        /// memory until PlayerPrefs.Save is called or the player quits.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); strings[key] = value; Save(); }
        public static bool HasKey(string key) { return ints.ContainsKey(key) || floats.ContainsKey(key) || strings.ContainsKey(key); }
        public static void DeleteKey(string key) { Remove(key); Save(); }

        static void Remove(string key)
        {
            ints.Remove(key);
            floats.Remove(key);
            strings.Remove(key);
        }
    }

    public enum KeyCode { None, Escape, Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow, Alpha1, Alpha2, Alpha3, Alpha4 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The device state of the current frame, fed by the host through Engine.</summary>
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly List<KeyValuePair<string, bool>> queued = new List<KeyValuePair<string, bool>>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<Touch> queuedTouches = new List<Touch>();
        static Touch[] current = new Touch[0];

        public static Vector3 acceleration { get; internal set; }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static int touchCount { get { return current.Length; } }

        /// <summary>
        /// A key name this stub does not know gives false. Unity throws an ArgumentException for an
        /// unknown key name.
        /// </summary>
        public static bool GetKeyDown(string name) { return down.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyUp(string name) { return up.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
        /// <summary>
        /// An axis that the host never fed gives 0 in this stub. Unity throws an ArgumentException
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        static string Name(KeyCode key)
        {
            string s = key.ToString();
            if (s.StartsWith("Alpha")) return s.Substring(5);
            if (s.EndsWith("Arrow")) s = s.Substring(0, s.Length - 5);
            return s.ToLowerInvariant();
        }

        internal static void Press(string key) { queued.Add(new KeyValuePair<string, bool>(key.ToLowerInvariant(), true)); }
        internal static void Lift(string key) { queued.Add(new KeyValuePair<string, bool>(key.ToLowerInvariant(), false)); }

        internal static void BeginFrame()
        {
            foreach (KeyValuePair<string, bool> e in queued)
            {
                if (e.Value && held.Add(e.Key)) down.Add(e.Key);
                if (!e.Value && held.Remove(e.Key)) up.Add(e.Key);
            }
            queued.Clear();
            current = queuedTouches.ToArray();
            queuedTouches.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            EndFrame();
            queued.Clear();
            axes.Clear();
            queuedTouches.Clear();
            current = new Touch[0];
            acceleration = Vector3.zero;
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        public static string LayerToName(int layer) { return layer >= 0 && layer < Engine.Layers.Length ? Engine.Layers[layer] : string.Empty; }
        public static int NameToLayer(string name) { return Array.IndexOf(Engine.Layers, name); }

        public static int GetMask(params string[] names)
        {
            int mask = 0;
            foreach (string n in names) { int i = NameToLayer(n); if (i >= 0) mask |= 1 << i; }
            return mask;
        }
    }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}
