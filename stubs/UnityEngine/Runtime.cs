// Stand-in for Unity's Time, Input, Screen, Application, PlayerPrefs, Debug and Resources. Input is set by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly this long, scaled by timeScale, instead of the measured frame
        /// time Unity uses; realtimeSinceStartup also advances by this amount rather than by the
        /// clock.
        /// </summary>
        public const float FrameSeconds = 1f / 30f;
        static float scale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get { return FrameSeconds; } }
        /// <summary>
        /// Reads back deltaTime and ignores assignment, unlike Unity, where the fixed step is a
        /// separate value that can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return deltaTime; } set { } }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get { return time - levelStart; } }
        public static int frameCount { get; private set; }
        public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }
        static float levelStart;
        internal static void BeginFrame()
        {
            frameCount++;
            deltaTime = FrameSeconds * scale;
            time += deltaTime;
            realtimeSinceStartup += FrameSeconds;
        }
        internal static void LevelLoaded() { levelStart = time; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2
    }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<KeyValuePair<KeyCode, bool>> queued = new List<KeyValuePair<KeyCode, bool>>();
        static Touch[] current = new Touch[0];
        static readonly Queue<Touch[]> touchQueue = new Queue<Touch[]>();
        static Vector3 mouse, mouseLast;
        static readonly Queue<Vector3> mouseQueue = new Queue<Vector3>();
        /// <summary>
        /// Always zero, unlike the device's accelerometer reading in Unity.
        /// </summary>
        public static Vector3 acceleration { get { return Vector3.zero; } }

        // ---- the host's side ----
        /// <summary>Queues a key (or mouse button as KeyCode.Mouse0..2) to go down or up at the next frame.</summary>
        public static void QueueKey(KeyCode k, bool press) { queued.Add(new KeyValuePair<KeyCode, bool>(k, press)); }
        /// <summary>Queues the touches of the next frame.</summary>
        public static void QueueTouches(params Touch[] touches) { touchQueue.Enqueue(touches); }
        /// <summary>Queues where the mouse is in the next frame, in Input's screen points (origin bottom left).</summary>
        public static void QueueMouse(Vector3 p) { mouseQueue.Enqueue(p); }

        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            mouseLast = mouse;
            if (mouseQueue.Count > 0) mouse = mouseQueue.Dequeue();
            // One change of each key per frame, so a press and its release fall on separate frames.
            HashSet<KeyCode> seen = new HashSet<KeyCode>();
            foreach (var k in queued.ToList())
            {
                if (!seen.Add(k.Key)) continue;
                queued.Remove(k);
                if (k.Value) { if (held.Add(k.Key)) down.Add(k.Key); }
                else if (held.Remove(k.Key)) up.Add(k.Key);
            }
            current = touchQueue.Count > 0 ? touchQueue.Dequeue() : new Touch[0];
            Event.SetFrameEvent(down.Contains(KeyCode.Mouse0), up.Contains(KeyCode.Mouse0), held.Contains(KeyCode.Mouse0) && mouse != mouseLast, GUIPoint(mouse));
        }
        internal static Vector2 GUIPoint(Vector3 p) { return new Vector2(p.x, Screen.height - p.y); }

        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
        public static bool GetKey(string k) { return GetKey(Parse(k)); }
        public static bool GetKeyDown(string k) { return GetKeyDown(Parse(k)); }
        public static bool GetKeyUp(string k) { return GetKeyUp(Parse(k)); }
        /// <summary>
        /// Takes KeyCode enum names, ignoring case, and gives None for an unknown one, so "up"
        /// finds no key. Unity's string overloads take input names such as "up" and throw on names
        /// they do not know.
        /// </summary>
        static KeyCode Parse(string k) { KeyCode c; return Enum.TryParse(k, true, out c) ? c : KeyCode.None; }
        public static bool GetMouseButton(int b) { return held.Contains(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonDown(int b) { return down.Contains(KeyCode.Mouse0 + b); }
        public static bool GetMouseButtonUp(int b) { return up.Contains(KeyCode.Mouse0 + b); }
        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Horizontal and Vertical jump straight to -1, 0 or 1 with no smoothing, and any axis not
        /// handled here gives 0. Unity smooths those two axes and throws for an axis that is not
        /// set up.
        /// </summary>
        public static float GetAxis(string axis)
        {
            if (axis == "Mouse X") return (mouse.x - mouseLast.x) * 0.1f;
            if (axis == "Mouse Y") return (mouse.y - mouseLast.y) * 0.1f;
            if (axis == "Horizontal") return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1f : 0f);
            if (axis == "Vertical") return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1f : 0f);
            return 0f;
        }
        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }
        public static Touch GetTouch(int i) { return current[i]; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 800;
        public static int sleepTimeout { get; set; }
        public static float dpi { get { return 240f; } }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string loadedLevelName { get { return Engine.loadedLevel; } }
        public static int loadedLevel { get { return Engine.LevelIndex(Engine.loadedLevel); } }
        public static bool isPlaying { get { return true; } }
        /// <summary>Reachable unless the GAME_SERVER setting is missing: the game's servers are all it talks to.</summary>
        public static NetworkReachability internetReachability { get { return WWW.ServerSetting() == null ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoadAsync(name); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.RequestLoadAsync(Engine.Scenes.ElementAtOrDefault(index) ?? ""); }
        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
        public static void Quit() { Console.WriteLine("[Application] Quit"); }
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> prefs = new SortedDictionary<string, object>(StringComparer.Ordinal);
        public static int GetInt(string key, int def = 0) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : def; }
        public static float GetFloat(string key, float def = 0f) { object v; return prefs.TryGetValue(key, out v) && v is float ? (float)v : def; }
        public static string GetString(string key, string def = "") { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : def; }
        public static void SetInt(string key, int v) { prefs[key] = v; }
        public static void SetFloat(string key, float v) { prefs[key] = v; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
        /// <summary>
        /// Does nothing, so values live only in memory for this run, whereas Unity writes them to
        /// storage.
        /// </summary>
        public static void Save() { }
        /// <summary>For the host's "prefs" command.</summary>
        public static IEnumerable<KeyValuePair<string, object>> All { get { return prefs.ToList(); } }
    }

    public static class Debug
    {
        public static void Log(object m) { Console.WriteLine(m); }
        public static void Log(object m, Object context) { Log(m); }
        public static void LogWarning(object m) { Console.WriteLine("Warning: " + m); }
        public static void LogError(object m) { Console.WriteLine("Error: " + m); }
        public static void LogError(object m, Object context) { LogError(m); }
        public static void DrawLine(Vector3 a, Vector3 b, Color c = default(Color), float d = 0f) { }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> registry = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        /// <summary>The host registers what Resources.Load returns for a path; made once, on first load.</summary>
        public static void Register(string path, Func<Object> make) { registry[path] = make; loaded.Remove(path); }
        public static Object Load(string path)
        {
            Object o;
            if (loaded.TryGetValue(path, out o) && o) return o;
            Func<Object> make;
            if (!registry.TryGetValue(path, out make)) return null;
            o = make();
            o.name = path.Substring(path.LastIndexOf('/') + 1);
            loaded[path] = o;
            return o;
        }
        public static Object Load(string path, Type t) { Object o = Load(path); return t.IsInstanceOfType(o) ? o : null; }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
    }
}
