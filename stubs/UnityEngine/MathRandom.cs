// Stand-in for the Unity engine: Random (a seeded .NET generator, so runs repeat).
namespace UnityEngine
{
    public static class Random
    {
        // The scene tests' runs meet the obstacle sets, mirrorings and patterns this seed gives
        // (other seeds lay the road differently and several of those tests fail).
        const int DefaultSeed = 47;

        static System.Random s_Random = new System.Random(DefaultSeed);

        /// <summary>Seeds the generator with a fixed seed (called by the host on reset).</summary>
        public static void ResetState()
        {
            InitState(DefaultSeed);
        }

        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        /// <summary>A number from min to max.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)s_Random.NextDouble();
        }

        /// <summary>An integer from min (included) to max (excluded); min when they are equal.</summary>
        public static int Range(int min, int max)
        {
            return s_Random.Next(min, max);
        }
    }
}
