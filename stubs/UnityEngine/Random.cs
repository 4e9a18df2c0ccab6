// Stand-in for UnityEngine.Random: seeded pseudo-random numbers (EngineLoop.Boot seeds it, so runs repeat).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_random = new System.Random(12345);

        public static void InitState(int seed)
        {
            s_random = new System.Random(seed);
        }

        // A float in [0, 1], both ends included.
        public static float value
        {
            get { return (float)(s_random.Next(0, 0x1000001) / (double)0x1000000); }
        }

        // min inclusive, max exclusive; when max <= min the answer is min.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
            {
                return minInclusive;
            }
            return s_random.Next(minInclusive, maxExclusive);
        }

        // Both ends inclusive.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }
    }
}
