// Stand-in for the Unity engine: Input, fed by the host (touches and keys) one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        private static readonly List<Touch> s_QueuedTouches = new List<Touch>();
        private static readonly List<KeyCode> s_QueuedKeysUp = new List<KeyCode>();
        private static Touch[] s_Touches = new Touch[0];
        private static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();

        internal static void Reset()
        {
            s_QueuedTouches.Clear();
            s_QueuedKeysUp.Clear();
            s_Touches = new Touch[0];
            s_KeysUp.Clear();
        }

        internal static void QueueTouch(int fingerId, TouchPhase phase, Vector2 position, int tapCount)
        {
            s_QueuedTouches.Add(new Touch { fingerId = fingerId, phase = phase, position = position, tapCount = tapCount });
        }

        internal static void QueueKeyUp(KeyCode key)
        {
            s_QueuedKeysUp.Add(key);
        }

        /// <summary>Start of a frame: what the host queued becomes this frame's input.</summary>
        internal static void BeginFrame()
        {
            s_Touches = s_QueuedTouches.ToArray();
            s_QueuedTouches.Clear();
            s_KeysUp.Clear();
            foreach (KeyCode k in s_QueuedKeysUp) s_KeysUp.Add(k);
            s_QueuedKeysUp.Clear();
        }

        /// <summary>End of a frame: this frame's input is over.</summary>
        internal static void EndFrame()
        {
            s_Touches = new Touch[0];
            s_KeysUp.Clear();
        }

        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

        public static bool GetKeyUp(KeyCode key) { return s_KeysUp.Contains(key); }

        /// <summary>There is no mouse: it stays at the corner, unpressed.</summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool GetMouseButtonDown(int button) { return false; }

        public static bool GetMouseButtonUp(int button) { return false; }

        /// <summary>There is no joystick: every axis rests at 0.</summary>
        public static float GetAxis(string axisName) { return 0f; }

        public static string[] GetJoystickNames() { return new string[0]; }
    }
}
