// Stand-in for UnityEngine.Input, Touch and TouchPhase (Unity engine): set by the host.
namespace UnityEngine
{
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;

        public static int touchCount { get { return touches.Length; } }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase
    {
        Began
    }
}
