// Stand-in for UnityEngine.Input: the mouse state the player sets each frame; there are no touches.
using System;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase { get; internal set; }
        public Vector2 position { get; internal set; }
    }

    public static class Input
    {
        private static Vector3 s_position;
        private static bool s_down;
        private static bool s_held;
        private static bool s_up;

        public static Vector3 mousePosition { get { return s_position; } }

        /// <summary>
        /// Fixed at 0 in this stub, so GetTouch below always throws; Unity counts the touches of
        /// the current frame.
        /// </summary>
        public static int touchCount { get { return 0; } }

        // Only the left button (0) is ever pressed here.
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
        public static bool GetMouseButton(int button) { return button == 0 && s_held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        internal static void SetMouse(Vector3 position, bool down, bool held, bool up)
        {
            s_position = position;
            s_down = down;
            s_held = held;
            s_up = up;
        }

        internal static void Reset()
        {
            SetMouse(Vector3.zero, false, false, false);
        }
    }
}
