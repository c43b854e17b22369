// Stand-in for UnityEngine.Random: one System.Random behind Unity's calls; a test may fix its seed.
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_random = new System.Random();

        // max is exclusive.
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return s_random.Next(min, max);
        }

        // Both ends may come out.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)(s_random.Next(0, 16777217) / 16777216.0);
        }

        public static void InitState(int seed)
        {
            s_random = new System.Random(seed);
        }

        internal static void Reset()
        {
            s_random = new System.Random();
        }
    }
}
