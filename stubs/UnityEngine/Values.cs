// Stand-in for the Unity engine: the value types, maths and curves that the scripts use.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Equality here is exact, where Unity's == on Vector3 allows a tiny difference.
    /// </summary>
    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1f, 1f, 1f); }
        }

        public static Vector3 operator *(Vector3 v, float d)
        {
            return new Vector3(v.x * d, v.y * d, v.z * d);
        }

        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Mathf.LerpUnclamped(a.x, b.x, t), Mathf.LerpUnclamped(a.y, b.y, t), Mathf.LerpUnclamped(a.z, b.z, t));
        }
    }

    public record struct Color(float r, float g, float b, float a = 1f)
    {
        public static Color grey
        {
            get { return new Color(0.5f, 0.5f, 0.5f); }
        }

        public static Color operator *(Color c, float d)
        {
            return new Color(c.r * d, c.g * d, c.b * d, c.a * d);
        }

        public static Color operator +(Color c, Color d)
        {
            return new Color(c.r + d.r, c.g + d.g, c.b + d.b, c.a + d.a);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static float Cos(float f)
        {
            return (float)Math.Cos(f);
        }

        public static float Clamp(float value, float min, float max)
        {
            return Math.Clamp(value, min, max);
        }

        public static int Clamp(int value, int min, int max)
        {
            return Math.Clamp(value, min, max);
        }

        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static float LerpUnclamped(float a, float b, float t)
        {
            return a + (b - a) * t;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            // The result stays under maxInclusive, while Unity's float Range can return it; the
            // sequence for a seed also differs from Unity's.
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public record struct Keyframe(float time, float value);

    // Linear between its keys, and the end keys' values outside them.
    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        /// <summary>
        /// Unity shapes each segment with its keys' tangents, so between keys its values differ
        /// from this straight line.
        /// </summary>
        public float Evaluate(float time)
        {
            int i = Array.FindIndex(keys, k => k.time >= time);
            if (i <= 0)
                return keys[i < 0 ? keys.Length - 1 : 0].value;
            Keyframe a = keys[i - 1], b = keys[i];
            return Mathf.LerpUnclamped(a.value, b.value, (time - a.time) / (b.time - a.time));
        }
    }

    public record struct GradientColorKey(Color color, float time);

    // Linear between its keys, and the end keys' colours outside them; alpha goes with each key's colour.
    public class Gradient
    {
        public GradientColorKey[] colorKeys;

        /// <summary>
        /// Unity takes alpha from separate alpha keys, not from the colour keys.
        /// </summary>
        public Color Evaluate(float time)
        {
            int i = Array.FindIndex(colorKeys, k => k.time >= time);
            if (i <= 0)
                return colorKeys[i < 0 ? colorKeys.Length - 1 : 0].color;
            GradientColorKey a = colorKeys[i - 1], b = colorKeys[i];
            float t = (time - a.time) / (b.time - a.time);
            return a.color * (1f - t) + b.color * t;
        }
    }
}
