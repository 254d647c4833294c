// Stand-in of Unity's engine: Mathf and Random (Random.Range(int,int) excludes max, the float one includes it).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static int Clamp(int value, int min, int max) { return value < min ? min : (value > max ? max : value); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : (value > max ? max : value); }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        /// <summary>
        /// Private in this stub, while Unity's Mathf.Repeat is public.
        /// </summary>
        private static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length); }

        public static float PingPong(float t, float length)
        {
            t = Repeat(t, length * 2f);
            return length - Abs(t - length);
        }
    }

    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        /// <summary>Makes the sequence repeatable (FrameLoop.SeedRandom).</summary>
        internal static void InitState(int seed)
        {
            s_Random = new System.Random(seed);
        }

        public static int Range(int min, int max)
        {
            if (max <= min)
                return min;
            return s_Random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max comes out only through float rounding, while
            // Unity's float Range can return max itself.
            return min + (float)s_Random.NextDouble() * (max - min);
        }
    }
}
