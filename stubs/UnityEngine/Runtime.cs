// Stand-in for the Unity engine: time, input, screen, saved prefs, application and log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float dt)
        {
            realtimeSinceStartup += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1; }
    }

    public enum KeyCode { None, Space, Escape, End }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>The host sets the pointer and keys before each frame; the game reads this frame's state.</summary>
    public static class Input
    {
        static Vector2 pointer, lastPointer;
        static bool held, wasHeld;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> frameKeys = new HashSet<KeyCode>(), framePrevKeys = new HashSet<KeyCode>();
        static bool frameHeld, framePrevHeld;
        static Touch[] frameTouches = new Touch[0];

        public static void SetPointer(Vector2 position, bool pressed) { pointer = position; held = pressed; }
        public static void SetKey(KeyCode key, bool pressed) { if (pressed) keys.Add(key); else keys.Remove(key); }

        internal static void BeginFrame()
        {
            frameHeld = held; framePrevHeld = wasHeld;
            frameKeys.Clear(); frameKeys.UnionWith(keys);
            framePrevKeys.Clear(); framePrevKeys.UnionWith(lastKeys);
            // The pointer doubles as a single touch while it is held or has just been released;
            // Unity on desktop reports no touches for the mouse.
            if (!held && !wasHeld) frameTouches = new Touch[0];
            else
            {
                var t = new Touch { position = pointer, deltaPosition = wasHeld ? pointer - lastPointer : Vector2.zero };
                t.phase = !wasHeld ? TouchPhase.Began : !held ? TouchPhase.Ended : t.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
                frameTouches = new[] { t };
            }
        }

        internal static void EndFrame()
        {
            wasHeld = held; lastPointer = pointer;
            lastKeys.Clear(); lastKeys.UnionWith(keys);
        }

        internal static void Reset()
        {
            held = wasHeld = frameHeld = framePrevHeld = false;
            keys.Clear(); lastKeys.Clear(); frameKeys.Clear(); framePrevKeys.Clear();
            frameTouches = new Touch[0];
        }

        public static Vector3 mousePosition { get { return pointer; } }
        /// <summary>
        /// Only button 0 is ever reported pressed here, unlike Unity, which also tracks buttons 1
        /// and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && frameHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && frameHeld && !framePrevHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !frameHeld && framePrevHeld; }
        public static bool GetKey(KeyCode key) { return frameKeys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return frameKeys.Contains(key) && !framePrevKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !frameKeys.Contains(key) && framePrevKeys.Contains(key); }
        public static int touchCount { get { return frameTouches.Length; } }
        public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
        public static Touch GetTouch(int index) { return frameTouches[index]; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int width = 960, height = 640;
        public static int sleepTimeout;
        /// <summary>
        /// Only the size is stored: fullscreen and refresh rate are ignored, unlike Unity, which
        /// also switches fullscreen mode.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen, int preferredRefreshRate) { width = w; height = h; }
    }

    /// <summary>Saved values, kept in prefs.json in the folder the host sets; Save writes it.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>Host side: reads the prefs saved in the folder, which later saves write.</summary>
        public static void Open(string folder)
        {
            Directory.CreateDirectory(folder);
            file = Path.Combine(folder, "prefs.json");
            values.Clear();
            if (File.Exists(file))
                foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))) values[pair.Key] = pair.Value;
        }

        public static void Save() { if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values)); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = "i:" + value; }
        public static void SetString(string key, string value) { values[key] = "s:" + value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            int result;
            return values.TryGetValue(key, out v) && v.StartsWith("i:") && int.TryParse(v.Substring(2), out result) ? result : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return values.TryGetValue(key, out v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
        }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public sealed class AsyncOperation : YieldInstruction
    {
        internal string level;
        public float progress { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Fixed at LinuxPlayer unless the host sets it, where Unity reports the platform it runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath = ".";
        public static int targetFrameRate = -1;
        /// <summary>
        /// Stays NotReachable unless the host sets it, where Unity reports the device's actual
        /// network state.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        public static string loadedLevelName { get; internal set; }
        /// <summary>What OpenURL and CaptureScreenshot were asked, for the host to show.</summary>
        public static readonly List<string> openedUrls = new List<string>(), screenshots = new List<string>();

        public static void LoadLevel(string name) { Engine.RequestLevel(name); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { level = name };
            if (Engine.HasScene(name)) Engine.pendingAsync = op;
            else Engine.RequestLevel(name);
            return op;
        }

        /// <summary>
        /// Only records and prints the address, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); Engine.Print("[url] " + url); }

        /// <summary>There is no picture to take: the file written is an empty placeholder.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.Combine(persistentDataPath, filename);
            File.WriteAllBytes(path, new byte[0]);
            screenshots.Add(path);
            Engine.Print("[screenshot] " + path);
        }

        public static void Quit() { PlayerPrefs.Save(); Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Print("[error] " + message); }
        internal static void LogException(Exception e) { Engine.Print("[exception] " + e); }
    }
}
