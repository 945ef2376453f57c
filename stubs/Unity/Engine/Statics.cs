// Stand-in for Unity's static services: Time (simulated), Random, Debug, Application, Screen, SystemInfo, Input, LayerMask.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)Engine.time; } }
        public static float unscaledTime { get { return (float)Engine.unscaledTime; } }
        public static float realtimeSinceStartup { get { return (float)Engine.realTime; } }
        public static float timeSinceLevelLoad { get { return (float)Engine.levelTime; } }
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float unscaledDeltaTime { get; internal set; } = Engine.FrameTime;
        public static float smoothDeltaTime { get; internal set; } = Engine.FrameTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static float value { get { return (float)rng.NextDouble(); } }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        public static bool isDebugBuild { get { return true; } }
        static void Emit(string condition, string stack, LogType type)
        {
            if (Environment.GetEnvironmentVariable("UNITY_LOG") == "1") Console.Error.WriteLine("[" + type + "] " + condition + (type == LogType.Exception ? "\n" + stack : ""));
            try { Application.RaiseLog(condition, stack, type); }
            catch (Exception e) { Console.Error.WriteLine("log handler failed: " + e); }
        }
        static string Stack() { return Environment.StackTrace; }
        public static void Log(object message) { Emit(message?.ToString() ?? "Null", "", LogType.Log); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Emit(message?.ToString() ?? "Null", "", LogType.Warning); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Emit(message?.ToString() ?? "Null", Stack(), LogType.Error); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { Emit(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception); }
        public static void LogException(Exception exception, Object context) { LogException(exception); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void Assert(bool condition) { if (!condition) Emit("Assertion failed", Stack(), LogType.Assert); }
        public static void Assert(bool condition, object message) { if (!condition) Emit(message?.ToString() ?? "Assertion failed", Stack(), LogType.Assert); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
        public static void Break() { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek,
        Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string c, string s, LogType t) { logMessageReceived?.Invoke(c, s, t); }
        internal static void ClearLogHandlers() { logMessageReceived = null; }

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static string version { get; set; } = "1.0.0";
        public static string identifier { get; set; } = "com.company.game";
        public static string bundleIdentifier { get { return identifier; } }
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "Company";
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        /// <summary>Stand-in only: the last URL given to OpenURL.</summary>
        public static string LastOpenedUrl;
        public static void OpenURL(string url) { LastOpenedUrl = url; }
        /// <summary>Stand-in only: set by Quit().</summary>
        public static bool QuitRequested;
        public static void Quit() { QuitRequested = true; Engine.SendAll("OnApplicationQuit", null); }

        static string persistent;
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                {
                    persistent = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_PATH");
                    if (string.IsNullOrEmpty(persistent)) persistent = Path.Combine(Path.GetTempPath(), "unity-standin-" + Environment.ProcessId);
                    Directory.CreateDirectory(persistent);
                }
                return persistent;
            }
        }
        public static string temporaryCachePath { get { var p = Path.Combine(persistentDataPath, "cache"); Directory.CreateDirectory(p); return p; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
    }

    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get; set; } = 96f;
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public static class SystemInfo
    {
        public static string deviceModel { get { return RuntimeInformation.OSArchitecture + " " + Environment.MachineName; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceUniqueIdentifier { get { return new Guid(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToString("N"); } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVendor { get { return "None"; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int maxTextureSize { get { return 8192; } }
        public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), lastDown = new HashSet<KeyCode>();
        internal static void BeginFrame(HashSet<KeyCode> pressed) { up = lastDown; down = new HashSet<KeyCode>(pressed); }
        internal static void EndFrame() { lastDown = down; down = new HashSet<KeyCode>(); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static bool anyKeyDown { get { return down.Count > 0; } }
        public static bool anyKey { get { return down.Count > 0; } }
        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return 0; } }
        public static bool multiTouchEnabled { get; set; } = true;
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Slot" };
        public int value { get; set; }
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] ?? "" : ""; }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }
}
