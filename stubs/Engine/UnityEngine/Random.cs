// Stand-in for UnityEngine's Random (the Unity engine is not here).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        // Minimum inclusive, maximum exclusive; returns min when max <= min, as Unity does.
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive)
            {
                return minInclusive;
            }
            return s_Random.Next(minInclusive, maxExclusive);
        }

        // Both ends inclusive.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)s_Random.NextDouble() * (maxInclusive - minInclusive);
        }

        public static float value { get { return (float)s_Random.NextDouble(); } }
    }
}
