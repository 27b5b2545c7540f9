// Stand-in for UnityEngine.Random (seedable, repeatable pseudo-random numbers).

namespace UnityEngine
{
    /// <summary>
    /// Unity-style global random generator: an xorshift128 generator seeded by InitState. It starts from a
    /// fixed seed (0), so a run without InitState is repeatable; Engine.Reset seeds it with 0 again.
    /// </summary>
    public static class Random
    {
        private static uint s0, s1, s2, s3;

        static Random()
        {
            InitState(0);
            Engine.Resetting += () => InitState(0);
        }

        /// <summary>Seeds the generator: the same seed gives the same sequence.</summary>
        public static void InitState(int seed)
        {
            // Spread the seed over the four words (a multiplicative congruential step per word).
            uint s = (uint)seed;
            s0 = s;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
            if ((s0 | s1 | s2 | s3) == 0u)
                s3 = 1u;
        }

        private static uint NextUInt()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1;
            s1 = s2;
            s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        /// <summary>A float in [0, 1], both ends included.</summary>
        private static float NextFloat() => (NextUInt() & 0x7FFFFFu) / (float)0x7FFFFF;

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value => NextFloat();

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * NextFloat();

        /// <summary>An int in [min, max): max excluded; returns min when max &lt;= min.</summary>
        public static int Range(int min, int max)
        {
            if (max <= min)
                return min;
            return min + (int)(NextUInt() % (uint)(max - min));
        }
    }
}
