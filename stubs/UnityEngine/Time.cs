// Stand-in for the Unity engine: the clock that the host's frame steps move on.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        internal static double now;
        public static int frameCount;
    }
}
