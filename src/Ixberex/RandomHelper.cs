using System;

namespace Ixberex
{
    /// <summary>
    /// Random numbers from one shared generator.
    /// </summary>
    public static class RandomHelper
    {
        private static readonly Random m_Random = new Random();

        /// <summary>
        /// An int from min (included) to max (excluded); min when max is not above min.
        /// </summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
            {
                return min;
            }
            return m_Random.Next(min, max);
        }

        /// <summary>
        /// A float from min to max.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)m_Random.NextDouble() * (max - min);
        }
    }
}
