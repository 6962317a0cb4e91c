// Part of the plain stand-in for the Unity engine: Debug log, Application (the phone's settings), Profiler.
using System;
using System.IO;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);
        /// <summary>
        /// The context object is ignored here. In Unity it marks which object the message belongs
        /// to, and the editor highlights that object when the entry is selected.
        /// </summary>
        public static void Log(object message, Object context) => Write(message, LogType.Log);
        public static void LogWarning(object message) => Write(message, LogType.Warning);
        public static void LogWarning(object message, Object context) => Write(message, LogType.Warning);
        public static void LogError(object message) => Write(message, LogType.Error);
        public static void LogError(object message, Object context) => Write(message, LogType.Error);
        public static void LogException(Exception exception) => Write(exception, LogType.Exception);
        public static void LogException(Exception exception, Object context) => Write(exception, LogType.Exception);

        static void Write(object message, LogType type)
        {
            string text = message is Exception e ? e.GetType().Name + ": " + e.Message : message?.ToString() ?? "Null";
            string trace = message is Exception x ? x.StackTrace ?? "" : type == LogType.Error ? Environment.StackTrace : "";
            Console.Error.WriteLine((type == LogType.Log ? "" : type + ": ") + text.Replace("\r", "").Replace('\n', ' '));
            Application.handler?.Invoke(text, trace, type);
            Application.Received(text, trace, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static LogCallback handler;
        public static event LogCallback logMessageReceived;
        internal static void Received(string c, string s, LogType t) => logMessageReceived?.Invoke(c, s, t);
        public static void RegisterLogCallback(LogCallback handler) => Application.handler = handler;

        /// <summary>
        /// Fixed values: these always report an Android phone build in play mode, whatever machine
        /// runs the code, unlike Unity, which reports the real platform.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static NetworkReachability internetReachability => Engine.Reachability;
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool isMobilePlatform => true;
        public static string dataPath => Setting("GAME_DATA_PATH", "build/phone");
        public static string streamingAssetsPath => "jar:file://" + dataPath + "!/assets";
        public static string persistentDataPath
        {
            get { string p = Setting("GAME_PERSISTENT_PATH", "build/persistent"); Directory.CreateDirectory(p); return p; }
        }
        static string Setting(string name, string fallback)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return Path.GetFullPath(string.IsNullOrEmpty(v) ? fallback : v).Replace('\\', '/').TrimEnd('/');
        }
        public static void Quit()
        {
            if (Engine.QuitRequested) return;
            Engine.QuitRequested = true;
            Engine.SendToAll("OnApplicationQuit", null);
        }
    }

    public static class Profiler
    {
        public static uint GetMonoHeapSize() => (uint)Math.Min(GC.GetGCMemoryInfo().HeapSizeBytes, uint.MaxValue);
        public static uint GetMonoUsedSize() => (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue);
        public static uint GetTotalAllocatedMemory() => (uint)Math.Min(GC.GetTotalAllocatedBytes(), uint.MaxValue);
        public static uint GetTotalReservedMemory() => (uint)Math.Min(Environment.WorkingSet, uint.MaxValue);
        public static uint GetTotalUnusedReservedMemory() => (uint)Math.Max(0, Math.Min(Environment.WorkingSet - GC.GetTotalMemory(false), uint.MaxValue));
    }
}
