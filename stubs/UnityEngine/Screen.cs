// Stand-in for UnityEngine.Screen (Unity engine): a fixed screen size, no device.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }
}
