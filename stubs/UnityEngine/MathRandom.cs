// Stand-in for the Unity engine: Random (a seeded xorshift128 generator, as Unity's).
namespace UnityEngine
{
    public static class Random
    {
        /// <summary>The seed EngineHost.Reset starts from, so runs repeat.</summary>
        public const int DefaultSeed = 12345;

        static uint s0, s1, s2, s3;

        static Random()
        {
            ResetState();
        }

        /// <summary>Seeds the generator with the fixed DefaultSeed (called by the host on reset).</summary>
        public static void ResetState()
        {
            InitState(DefaultSeed);
        }

        public static void InitState(int seed)
        {
            s0 = (uint)seed;
            s1 = s0 * 1812433253u + 1u;
            s2 = s1 * 1812433253u + 1u;
            s3 = s2 * 1812433253u + 1u;
        }

        static uint Next()
        {
            uint t = s0 ^ (s0 << 11);
            s0 = s1;
            s1 = s2;
            s2 = s3;
            s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
            return s3;
        }

        /// <summary>A number from 0 to 1, both included.</summary>
        public static float value
        {
            get { return (Next() & 0x7FFFFFu) / 8388607f; }
        }

        /// <summary>A number from min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            float t = value;
            return min + (max - min) * t;
        }

        /// <summary>An integer from min (included) to max (excluded); min when they are equal.</summary>
        public static int Range(int min, int max)
        {
            if (min < max) return min + (int)(Next() % (uint)(max - min));
            if (min > max) return min - (int)(Next() % (uint)(min - max));
            return min;
        }
    }
}
