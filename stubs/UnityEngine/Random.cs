// Stand-in for the Unity engine: random numbers (UnityEngine.Random).
namespace UnityEngine
{
    public static class Random
    {
        private static System.Random s_Rng = new System.Random();

        public static void InitState(int seed) => s_Rng = new System.Random(seed);

        // Integer range: min inclusive, max exclusive; returns min when max <= min.
        public static int Range(int min, int max) => max <= min ? min : s_Rng.Next(min, max);

        // Float range: both ends inclusive.
        public static float Range(float min, float max) => min + (max - min) * (float)(s_Rng.Next(0, 16777217) / 16777216.0);
    }
}
