// Stand-in for Unity's engine: float math helpers, written for this project.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Rad2Deg = 180f / PI;

        public static float Abs(float f) => Math.Abs(f);

        public static float Min(float a, float b) => Math.Min(a, b);

        public static float Max(float a, float b) => Math.Max(a, b);

        /// <summary>
        /// Throws when min exceeds max, unlike Unity's Mathf.Clamp, which returns a value without
        /// throwing.
        /// </summary>
        public static float Clamp(float f, float min, float max) => Math.Clamp(f, min, max);

        public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;

        public static float Sqrt(float f) => (float)Math.Sqrt(f);

        public static float Sin(float f) => (float)Math.Sin(f);

        public static float Pow(float f, float p) => (float)Math.Pow(f, p);

        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);

        public static int FloorToInt(float f) => (int)Math.Floor(f);

        public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
    }
}
