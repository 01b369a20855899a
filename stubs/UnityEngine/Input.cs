// Stand-in for UnityEngine.Input: touches and keys set by the player from typed commands.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Touch[] _touches = new Touch[0];
        private static KeyCode _keyDown = KeyCode.None;

        public static Touch[] touches => (Touch[])_touches.Clone();
        public static int touchCount => _touches.Length;
        public static Vector3 mousePosition => Vector3.zero;

        public static bool GetKeyDown(KeyCode inKey) => _keyDown == inKey && inKey != KeyCode.None;
        public static bool GetMouseButtonDown(int inButton) => false;
        public static bool GetMouseButton(int inButton) => false;
        public static bool GetMouseButtonUp(int inButton) => false;

        /// <summary> The fingers on the screen from the next frame on (the player's part). </summary>
        public static void SetTouches(params Touch[] inTouches) => _touches = inTouches;

        /// <summary> The key is down for the next frame (the player's part). </summary>
        public static void PressKey(KeyCode inKey) => _keyDown = inKey;

        internal static void EndFrame() => _keyDown = KeyCode.None;
    }
}
