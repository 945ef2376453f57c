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
        public static float realtimeSinceStartup { get { return (float)Engine.realTime; } }
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// The result lies in [min, max), since NextDouble never reaches 1, while Unity's float
        /// Range can also return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static void Emit(string condition, string stack, LogType type)
        {
            if (Environment.GetEnvironmentVariable("UNITY_LOG") == "1") Console.Error.WriteLine("[" + type + "] " + condition + (type == LogType.Exception ? "\n" + stack : ""));
            try { Application.RaiseLog(condition, stack, type); }
            catch (Exception e) { Console.Error.WriteLine("log handler failed: " + e); }
        }
        public static void Log(object message) { Emit(message?.ToString() ?? "Null", "", LogType.Log); }
        public static void LogWarning(object message) { Emit(message?.ToString() ?? "Null", "", LogType.Warning); }
        public static void LogError(object message) { Emit(message?.ToString() ?? "Null", Environment.StackTrace, LogType.Error); }
        public static void LogException(Exception exception) { Emit(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception); }
        /// <summary>A release player, as on a phone.</summary>
        public static bool isDebugBuild { get { return false; } }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void RaiseLog(string c, string s, LogType t) { logMessageReceived?.Invoke(c, s, t); }
        internal static void ClearLogHandlers() { logMessageReceived = null; }

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static string version { get; set; } = "1.0.0";
        public static string bundleIdentifier { get; set; } = "com.company.game";
        public static string unityVersion { get { return "5.6.0f3"; } }

        /// <summary>Stand-in only: the last URL given to OpenURL.</summary>
        public static string LastOpenedUrl;
        /// <summary>
        /// Only records the URL, while Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { LastOpenedUrl = url; }
        /// <summary>
        /// Only sends OnApplicationQuit through Engine.SendAll and leaves the process running,
        /// while a Unity player exits.
        /// </summary>
        public static void Quit() { Engine.SendAll("OnApplicationQuit", null); }

        static string persistent;
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                {
                    persistent = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_PATH");
                    // as on a device, one folder kept between runs
                    if (string.IsNullOrEmpty(persistent)) persistent = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-standin");
                    Directory.CreateDirectory(persistent);
                }
                return persistent;
            }
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get; set; } = 96f;
        public static bool fullScreen { get; set; } = true;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }

    public static class SystemInfo
    {
        public static string deviceModel { get { return RuntimeInformation.OSArchitecture + " " + Environment.MachineName; } }
        public static string deviceName { get { return Environment.MachineName; } }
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
        /// <summary>
        /// Reports every key that GetKeyDown reported the frame before, released or not, since
        /// BeginFrame copies lastDown into up, while Unity's GetKeyUp is true only in the frame a
        /// key is let go.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    public struct LayerMask
    {
        /// <summary>
        /// A fixed table of layer names, while Unity takes them from the project's layer settings.
        /// </summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Slot" };
        public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }
}
