// Stand-in for Unity's engine: Input (pointer, touches, keys, fed by Host), Time and Screen.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2,
    }

    /// <summary>One finger on the screen.</summary>
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Pointer, touches and keys as the host set them. A pressed pointer is also touch 0 (phase Ended on the frame after release).</summary>
    public static class Input
    {
        internal static Vector3 pointer, pointerLastFrame;
        internal static bool held, down, up;
        internal static Vector2[] explicitTouches, touchesLastFrame = new Vector2[0];
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition => pointer;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static bool anyKey => keys.Count > 0 || held;
        public static bool anyKeyDown => keysDown.Count > 0 || down;

        public static int touchCount => Touches().Count;
        public static Touch GetTouch(int index) => Touches()[index];
        public static Touch[] touches => Touches().ToArray();

        static List<Touch> Touches()
        {
            var list = new List<Touch>();
            if (explicitTouches != null)
                for (int i = 0; i < explicitTouches.Length; i++)
                {
                    Vector2 p = explicitTouches[i], last = i < touchesLastFrame.Length ? touchesLastFrame[i] : p;
                    var phase = i >= touchesLastFrame.Length ? TouchPhase.Began : p != last ? TouchPhase.Moved : TouchPhase.Stationary;
                    list.Add(new Touch { fingerId = i, position = p, deltaPosition = p - last, deltaTime = Time.deltaTime, tapCount = 1, phase = phase });
                }
            else if (held || up)
            {
                var phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : pointer != pointerLastFrame ? TouchPhase.Moved : TouchPhase.Stationary;
                list.Add(new Touch { position = pointer, deltaPosition = down ? Vector2.zero : (Vector2)(pointer - pointerLastFrame), deltaTime = Time.deltaTime, tapCount = 1, phase = phase });
            }
            if (!multiTouchEnabled && list.Count > 1) list.RemoveRange(1, list.Count - 1);
            return list;
        }

        /// <summary>End of frame: edges clear, this frame's positions become the last frame's.</summary>
        internal static void EndFrame()
        {
            down = up = false;
            keysDown.Clear(); keysUp.Clear();
            pointerLastFrame = pointer;
            touchesLastFrame = explicitTouches ?? new Vector2[0];
        }

        internal static void Reset()
        {
            pointer = pointerLastFrame = Vector3.zero;
            held = down = up = false;
            explicitTouches = null; touchesLastFrame = new Vector2[0];
            keys.Clear(); keysDown.Clear(); keysUp.Clear();
            multiTouchEnabled = true;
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
        public static float unscaledTime => time;
        public static float unscaledDeltaTime => deltaTime;
        public static float realtimeSinceStartup => time;
    }

    /// <summary>Screen size in pixels, set by Host.SetScreen (1024x768 at start).</summary>
    public static class Screen
    {
        public static int width { get; internal set; } = 1024;
        public static int height { get; internal set; } = 768;
        public static float dpi => 96f;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }
}
