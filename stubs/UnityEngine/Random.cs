// Stand-in for UnityEngine.Random (Unity engine): int Range excludes max, float Range includes it.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }

        public static float value { get { return (float)random.NextDouble(); } }
    }
}
