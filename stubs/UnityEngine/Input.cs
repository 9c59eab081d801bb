// Stand-in for the Unity engine: input for one frame, set by the host and cleared after that frame.
namespace UnityEngine
{
    public enum KeyCode { None, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static int touchCount;
        static Touch touch;
        static KeyCode keyUp;

        public static Touch GetTouch(int index) => touch;
        public static bool GetKeyUp(KeyCode key) => keyUp == key && key != KeyCode.None;

        /// <summary>Host: a single finger lifted at this screen point in the next frame.</summary>
        public static void Tap(Vector3 position)
        {
            mousePosition = position;
            touchCount = 1;
            touch.phase = TouchPhase.Ended;
        }

        /// <summary>Host: a key released in the next frame.</summary>
        public static void ReleaseKey(KeyCode key) => keyUp = key;

        internal static void EndFrame()
        {
            touchCount = 0;
            keyUp = KeyCode.None;
        }
    }
}
