// Stand-in for UnityEngine's Random: an unseeded pseudo-random source with Unity's Range rules (int max exclusive, float max inclusive).
namespace UnityEngine
{
    public static class Random
    {
        static System.Random sRandom = new System.Random();

        /// <summary>A float in [0, 1], both ends included.</summary>
        public static float value => (float)(sRandom.Next(0, 0x1000001) / (double)0x1000000);

        /// <summary>min <= result <= max (in either order).</summary>
        public static float Range(float min, float max) => min + (max - min) * value;

        /// <summary>min <= result < max; min when max == min; when max < min the result lies in (max, min].</summary>
        public static int Range(int min, int max)
        {
            if (max > min) return min + (int)(sRandom.NextDouble() * ((long)max - min));
            if (max < min) return min - (int)(sRandom.NextDouble() * ((long)min - max));
            return min;
        }
    }
}
