// Stand-in for Unity's Random: one shared generator.
namespace UnityEngine
{
    /// <summary>Unity's Random: int Range excludes max, float Range and value include both ends.</summary>
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>0 to 1 inclusive, in steps of 2^-24.</summary>
        public static float value { get { return generator.Next(0, 16777217) / 16777216f; } }

        public static float Range(float min, float max) { return min + (max - min) * value; }

        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }
}
