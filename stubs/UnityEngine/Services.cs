// Stand-in for the Unity engine's services: Time, Application, PlayerPrefs, Resources, Debug, Input, Screen, the yield
// instructions, WWW and the script attributes. Values that a device would give are set by the host through EngineHost.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f, timeScale = 1f;
        // The game clock kept in double, so that a wait ends in the frame that reaches its time at any point of a session.
        internal static double clock;
        public static float time { get { return (float)clock; } }
        internal static bool Reached(double t) { return clock >= t - 1e-4; }
        internal static void Reset()
        {
            clock = 0;
            deltaTime = 0f;
            timeScale = 1f;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer,
        WP8Player, WSAPlayerX86, WSAPlayerX64, WSAPlayerARM, TizenPlayer, BlackBerryPlayer
    }
    public enum ThreadPriority { Low, BelowNormal, Normal, High }

    public static class Application
    {
        internal static bool quitRequested;
        // A desktop player unless the host sets another (EngineHost.Platform).
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        public static ThreadPriority backgroundLoadingPriority = ThreadPriority.Normal;
        public static string streamingAssetsPath { get { return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(EngineHost.ResourcesRoot)), "StreamingAssets"); } }
        public static string loadedLevelName { get { return Engine.sceneName; } }
        /// <summary>
        /// Only sets a flag for the engine loop and logs the call; nothing stops here, unlike
        /// Unity, where the player quits.
        /// </summary>
        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.nextScene = name; Engine.nextOp = op;
            return op;
        }
    }

    public class UnityException : Exception { public UnityException(string message = null) : base(message) { } }
    public class ParticleSystem : Component { public float startSize = 1f; public void Play() { } public void Stop() { } }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        internal double until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone;
        public float progress;
    }

    // Reads a local file (a path or a file:// url) at once.
    public class WWW
    {
        public readonly string error;
        public readonly byte[] bytes;
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        /// <summary>
        /// There is no network here: an http url is read as a file path and fails. error then holds
        /// the file error, bytes stays null and text is null.
        /// </summary>
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            try { bytes = File.ReadAllBytes(path); }
            catch (Exception e) { error = e.Message; }
        }
        public string text { get { return bytes == null ? null : System.Text.Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// Only PNG is decoded here. JPG or other data gives a blank 2x2 texture, while Unity
        /// decodes JPG as well.
        /// </summary>
        public Texture2D texture { get { Texture2D t = new Texture2D(2, 2); LoadImageIntoTexture(t); return t; } }
        public void LoadImageIntoTexture(Texture2D texture) { if (bytes != null) texture.LoadImage(bytes); }
    }

    // A typed key store; the host keeps it in a file so progress survives a restart, tests keep it in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        internal static void Load()
        {
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] p = line.Split(new[] { '\t' }, 3);
                if (p.Length < 3) continue;
                string v = Uri.UnescapeDataString(p[2]);
                values[Uri.UnescapeDataString(p[1])] = p[0] == "i" ? int.Parse(v) : (object)v;
            }
        }
        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(kv => (kv.Value is int ? "i" : "s") + "\t" +
                Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }
        static void Set(string key, object value) { values[key] = value; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); Save(); }
        // What the host's `prefs` command prints.
        public static object Get(string key) { return values.TryGetValue(key, out object v) ? v : null; }
    }

    public class TextAsset : Object
    {
        public readonly byte[] bytes;
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
        public override string ToString() { return text; }
    }

    // Assets/Resources under EngineHost.ResourcesRoot: text files, PNG textures, and the prefabs that the host registered.
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            if (Engine.prefabs.TryGetValue(path, out GameObject prefab) && type.IsAssignableFrom(typeof(GameObject))) return prefab;
            string full = Path.Combine(EngineHost.ResourcesRoot, path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f))
            {
                if (f.EndsWith(".meta")) continue;
                Object asset;
                // A .jpg file is found but cannot be decoded by LoadImage here, so it loads as a
                // blank 2x2 texture.
                if (f.EndsWith(".png") || f.EndsWith(".jpg"))
                {
                    Texture2D t = new Texture2D(2, 2);
                    t.LoadImage(File.ReadAllBytes(f));
                    asset = t;
                }
                else asset = new TextAsset(File.ReadAllBytes(f));
                asset.name = Path.GetFileName(path);
                if (type.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { Console.WriteLine(message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
    }

    public enum KeyCode { None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, A, D, S, W, Slash, Mouse0 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    // Device input: what the host holds or presses; a key pressed is down (and held) for one frame.
    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> down = new HashSet<string>();
        internal static readonly HashSet<int> mouse = new HashSet<int>(), mouseDown = new HashSet<int>();
        public static Vector3 mousePosition, acceleration;
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        static string Name(KeyCode key)
        {
            switch (key)
            {
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                case KeyCode.Slash: return "/";
                default: return key.ToString().ToLower();
            }
        }
        internal static string NameOf(string key) { return Enum.TryParse(key, true, out KeyCode k) ? Name(k) : key.ToLower(); }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
        public static bool GetKey(string name) { return down.Contains(NameOf(name)); }
        public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
        /// <summary>
        /// Reads the same set as GetKey, so the two agree in every frame. Unity's GetKeyDown is
        /// true only in the first frame of a hold; this stub relies on a press lasting a single
        /// frame.
        /// </summary>
        public static bool GetKeyDown(string name) { return down.Contains(NameOf(name)); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
        public static bool GetMouseButton(int button) { return mouse.Contains(button); }
        public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
        // Each held finger moves by its delta every frame, and the first takes the mouse with it.
        internal static void EndFrame()
        {
            down.Clear(); mouseDown.Clear();
            for (int i = 0; i < touches.Length; i++) touches[i].position += touches[i].deltaPosition;
            if (touches.Length > 0) mousePosition = touches[0].position;
        }
        internal static void Reset()
        {
            axes.Clear(); down.Clear(); mouse.Clear(); mouseDown.Clear();
            mousePosition = acceleration = Vector3.zero; touches = new Touch[0];
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        /// <summary>
        /// full and refreshRate are ignored and the size changes at once, unlike Unity, which
        /// applies a new resolution at the end of the frame.
        /// </summary>
        public static void SetResolution(int w, int h, bool full, int refreshRate = 0) { width = w; height = h; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
