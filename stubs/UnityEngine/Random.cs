// Stand-in for UnityEngine.Random: seedable (System.Random inside) so runs repeat (engine stand-in; not Unity's code).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        public static float value => (float)s_Random.NextDouble();

        // Float range: min and max inclusive.
        public static float Range(float min, float max)
        {
            return min + (float)s_Random.NextDouble() * (max - min);
        }

        // Int range: max exclusive (min when max <= min).
        public static int Range(int min, int max)
        {
            return max <= min ? min : s_Random.Next(min, max);
        }

        public static float RandomRange(float min, float max)
        {
            return Range(min, max);
        }

        public static int RandomRange(int min, int max)
        {
            return Range(min, max);
        }
    }
}
