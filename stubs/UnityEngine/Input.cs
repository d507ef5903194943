// Stands in for the Unity engine's Input, Touch, TouchPhase and KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseWasHeld, nextMouseHeld;
        internal static Touch[] current = new Touch[0], next;

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is tracked here, so buttons 1 and 2 always read as up, unlike Unity, which
        /// reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !mouseWasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseHeld && mouseWasHeld;
        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];

        internal static void Clear()
        {
            queuedKeys.Clear(); keysDown.Clear();
            mouseHeld = mouseWasHeld = nextMouseHeld = false; mousePosition = Vector3.zero;
            current = new Touch[0]; next = null;
        }

        internal static void BeginFrame()
        {
            keysDown.Clear(); keysDown.UnionWith(queuedKeys); queuedKeys.Clear();
            mouseWasHeld = mouseHeld; mouseHeld = nextMouseHeld;
            if (next != null) { current = next; next = null; return; }
            // Touches given by the host last one frame in their phase; then Began/Moved become Stationary and Ended/Canceled go.
            var l = new List<Touch>();
            foreach (var t in current)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                var s = t; s.phase = TouchPhase.Stationary; l.Add(s);
            }
            current = l.ToArray();
        }

        internal static void EndFrame() => keysDown.Clear();
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    /// <summary>
    /// Only these two keys exist here; Unity's KeyCode has many more, with the same numbers for
    /// these two.
    /// </summary>
    public enum KeyCode { Escape = 27, P = 112 }
}
