// Stand-in for UnityEngine.Time (Unity engine): set by UnityHost each frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1f;
    }
}
