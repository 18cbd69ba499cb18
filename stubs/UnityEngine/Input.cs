// Stand-in for UnityEngine.Input, scripted by the host and the tests; each press holds for one frame (engine stand-in; not Unity's code).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        K = 107,
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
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
        static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>();
        static bool s_Tapped;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => s_Tapped ? 1 : 0;

        // Stand-in: GetKeyDown(key) is true during the next frame.
        public static void PressKey(KeyCode key)
        {
            s_Keys.Add(key);
        }

        // Stand-in: a tap at a screen point; mouse button 0 down and one touch that began, during the next frame.
        public static void Tap(Vector3 screenPosition)
        {
            mousePosition = screenPosition;
            s_Tapped = true;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_Keys.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_Tapped;
        }

        public static Touch GetTouch(int index)
        {
            if (!s_Tapped || index != 0)
            {
                throw new System.ArgumentException("Index out of bounds.");
            }
            return new Touch { fingerId = 0, position = mousePosition, phase = TouchPhase.Began, tapCount = 1 };
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }

        internal static void EndFrame()
        {
            s_Keys.Clear();
            s_Tapped = false;
        }

        internal static void Clear()
        {
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }
}
