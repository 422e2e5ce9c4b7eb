// Stand-in for UnityEngine.Random (not Unity's code): a seeded pseudo-random source over System.Random.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static int s_seed = Environment.TickCount;
        private static System.Random s_rng = new System.Random(s_seed);

        /// <summary>Setting the seed restarts the sequence, so a given seed always gives the same values.</summary>
        public static int seed
        {
            get => s_seed;
            set
            {
                s_seed = value;
                s_rng = new System.Random(value);
            }
        }

        private const int Steps = 1 << 24;

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value => s_rng.Next(0, Steps + 1) / (float)Steps;

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>An int in [min, max): the upper bound is excluded. Returns min when max is not above min.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return s_rng.Next(min, max);
        }
    }
}
