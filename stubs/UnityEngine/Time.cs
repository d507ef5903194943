// Stands in for the Unity engine's Time, Debug, Screen, SleepTimeout, SendMessageOptions and TextAsset.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal static double m_time;
        static float m_scale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get => m_scale; set => m_scale = Math.Max(0f, value); }
    }

    public static class Debug
    {
        public static void Log(object message) => EngineLoop.Write(Text(message));
        public static void LogWarning(object message) => EngineLoop.Write("Warning: " + Text(message));
        public static void LogError(object message) => EngineLoop.Write("Error: " + Text(message));
        public static void LogException(Exception exception) => EngineLoop.Write("Exception: " + exception);
        static string Text(object m) => m?.ToString() ?? "Null";
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 unless the engine loop sets them, where Unity reports the real
        /// screen or window size.
        /// </summary>
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public class TextAsset : Object
    {
        internal TextAsset(string text) { this.text = text; }
        public string text { get; }
    }
}
