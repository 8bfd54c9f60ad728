// Stand-in for the Unity engine (not Unity itself): Input, whose mouse state the host sets (the
// host plays with a mouse: there are no touches). A press or release counts for the next frame
// only.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];

        public static Vector3 mousePosition;
        public static bool mousePresent = true;

        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new System.ArgumentOutOfRangeException(nameof(index), "No touch"); }

        /// <summary>The host moves the mouse (screen coordinates).</summary>
        public static void MoveMouse(Vector3 position) { mousePosition = position; }

        /// <summary>The host presses (true) or releases (false) a mouse button.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed && !held[button]) down[button] = true;
            if (!pressed && held[button]) up[button] = true;
            held[button] = pressed;
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) down[i] = up[i] = false;
        }

        internal static void Reset()
        {
            for (int i = 0; i < 3; i++) held[i] = down[i] = up[i] = false;
            mousePosition = Vector3.zero;
        }
    }
}
