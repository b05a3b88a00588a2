// Stand-in for Unity's engine: Input (pointer, touches, keys, fed by Host), Time and Screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    /// <summary>One finger on the screen.</summary>
    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    /// <summary>Pointer, touches and keys as the host set them. A pressed pointer is also touch 0 (until the frame after release).</summary>
    public static class Input
    {
        internal static Vector3 pointer;
        internal static bool held, down, up;
        internal static Vector2[] explicitTouches;
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition => pointer;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);

        public static int touchCount => Touches().Count;
        public static Touch GetTouch(int index) => Touches()[index];

        static List<Touch> Touches()
        {
            var list = new List<Touch>();
            if (explicitTouches != null)
                foreach (var p in explicitTouches) list.Add(new Touch { position = p });
            else if (held || up) list.Add(new Touch { position = pointer });
            return list;
        }

        /// <summary>End of frame: edges clear.</summary>
        internal static void EndFrame()
        {
            down = up = false;
            keysUp.Clear();
        }

        internal static void Reset()
        {
            pointer = Vector3.zero;
            held = down = up = false;
            explicitTouches = null;
            keysUp.Clear();
        }
    }

    /// <summary>Game time, advanced by Host.Step.</summary>
    public static class Time
    {
        internal static double now, sinceLoad;

        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad => (float)sinceLoad;
        public static int frameCount { get; internal set; }
    }

    /// <summary>Screen size in pixels, set by Host.SetScreen (1024x768 at start).</summary>
    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
    }
}
