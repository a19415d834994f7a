// Stand-in for Unity's UnityEngine.Random: the random numbers the game draws.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random s_random = new System.Random();

        /// <summary>A number in [0, 1], both ends included.</summary>
        public static float value
        {
            get { return (float)(s_random.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)); }
        }

        /// <summary>A number in [minInclusive, maxInclusive].</summary>
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * value;
        }

        /// <summary>A whole number in [minInclusive, maxExclusive); minInclusive when they are equal.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return s_random.Next(minInclusive, maxExclusive);
        }
    }
}
