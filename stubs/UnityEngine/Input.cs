// Stand-in for the Unity engine (not Unity's code): touches, keys and tilt, set by the host for the
// frames it runs.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
        N
    }

    public enum TouchPhase
    {
        Moved
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        /// <summary>
        /// Keys held down now; the host fills it.
        /// </summary>
        public static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();

        /// <summary>
        /// Keys pressed in this frame only; the host fills it.
        /// </summary>
        public static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();

        /// <summary>
        /// The fingers on the screen; the host fills it.
        /// </summary>
        public static readonly List<Touch> Touches = new List<Touch>();

        public static Vector3 acceleration { get; set; }
        public static int touchCount => Touches.Count;

        public static Touch GetTouch(int index) => Touches[index];

        public static bool GetKey(KeyCode key) => Held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => Pressed.Contains(key);
    }
}
