// Stand-in for the Unity engine's input: touches and key downs that the host queues for the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static List<Touch> touches = new List<Touch>(), nextTouches = new List<Touch>();
        static List<KeyCode> keys = new List<KeyCode>(), nextKeys = new List<KeyCode>();

        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        public static void AddTouch(Touch touch) { nextTouches.Add(touch); }
        public static void AddKeyDown(KeyCode key) { nextKeys.Add(key); }

        internal static void NextFrame()
        {
            touches = nextTouches;
            keys = nextKeys;
            nextTouches = new List<Touch>();
            nextKeys = new List<KeyCode>();
        }
    }
}
