// Stand-in for Unity's engine services (Unity engine, not rebuilt): Time, Debug, Application, Screen,
// Input, PlayerPrefs, SystemInfo and the attributes the scripts carry, kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Fixed answers: deltaTime is always a thirtieth of a second rather than the measured frame
    /// time, and Screen is always 1280 by 720. PlayerPrefs lives in a dictionary for this process
    /// only, while Unity stores it on the device. Log callbacks get an empty stack trace, where
    /// Unity passes one.
    /// </summary>
    public static class Time
    {
        internal static double now;

        public static float deltaTime { get { return 1f / 30f; } }
        public static float realtimeSinceStartup { get { return (float)now; } }
        public static int frameCount { get; internal set; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static readonly object consoleLock = new object();

        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogWarning(object message) { Write(message, LogType.Warning); }
        public static void LogError(object message) { Write(message, LogType.Error); }

        static void Write(object message, LogType type)
        {
            string text = (message == null ? "Null" : message.ToString()).Replace("\r", string.Empty).Replace('\n', ' ');
            lock (consoleLock)
            {
                Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
                if (System.Threading.Thread.CurrentThread.ManagedThreadId == Engine.mainThread) Application.Raise(text, type);
            }
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static int targetFrameRate;
        public static bool runInBackground;

        public static bool isPlaying { get { return true; } }

        /// <summary>Loads a scene from the engine's scene builders at the end of this frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingScene = name;
        }

        internal static void Raise(string condition, LogType type)
        {
            LogCallback handlers = logMessageReceived;
            if (handlers != null) handlers(condition, string.Empty, type);
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetString(string key, string value) { values[key] = value; }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out string value) ? value : string.Empty;
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "stand-in-device-0001"; } }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
