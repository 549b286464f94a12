// Stand-in for UnityEngine's Random (one System.Random, seeded by InitState).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        /// <summary>Restarts the sequence, so the same seed draws the same numbers.</summary>
        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        /// <summary>From 0 to 1, both included.</summary>
        public static float value => (float)(s_Random.Next() / (double)(int.MaxValue - 1));

        /// <summary>max is excluded; min when max is not above it.</summary>
        public static int Range(int min, int max) => max > min ? s_Random.Next(min, max) : min;

        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max) => min + (max - min) * value;
    }
}
