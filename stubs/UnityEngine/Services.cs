// Stand-in for the Unity engine: time, preferences (kept in memory), quitting, debug lines and the inspector's attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static bool HasKey(string key)
        {
            return floats.ContainsKey(key);
        }

        public static float GetFloat(string key)
        {
            return floats.GetValueOrDefault(key);
        }

        public static void SetFloat(string key, float value)
        {
            floats[key] = value;
        }
    }

    public static class Application
    {
        public static bool quitting { get; private set; }

        public static void Quit()
        {
            // Only sets a flag, which Program's loop reads; Unity closes the player instead.
            quitting = true;
        }
    }

    public static class Debug
    {
        // The lines drawn in the current frame, as there is no scene view to draw them in.
        public static readonly List<(Vector3 start, Vector3 end, Color color)> lines = new List<(Vector3 start, Vector3 end, Color color)>();

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
            lines.Add((start, end, color));
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Min and max are dropped here; Unity keeps them for the inspector.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
