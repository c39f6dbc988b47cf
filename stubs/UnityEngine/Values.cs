// Stand-in for the Unity engine: vectors, bounds, random numbers, time, input, log and curves.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public bool Intersects(Bounds other) =>
            Meet(center.x, size.x, other.center.x, other.size.x) &&
            Meet(center.y, size.y, other.center.y, other.size.y) &&
            Meet(center.z, size.z, other.center.z, other.size.z);

        static bool Meet(float center, float size, float otherCenter, float otherSize) =>
            Math.Abs(center - otherCenter) <= (size + otherSize) / 2;
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>0 to 1, both included.</summary>
        public static float value => source.Next(16777217) / 16777216f;

        public static float Range(float min, float max) => min + value * (max - min);

        /// <summary>max is excluded.</summary>
        public static int Range(int min, int max) => source.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// This stub fixes the value at 1/60 of a second; in Unity it is the measured duration of
        /// the last frame.
        /// </summary>
        public static float deltaTime = 1f / 60;
    }

    public static class Input
    {
        /// <summary>Set by the host: whether Jump is held.</summary>
        public static bool jumpHeld;

        /// <summary>
        /// Any other axis name gives 0 here, whereas Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Jump" && jumpHeld ? 1 : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>Straight lines between its points, flat before the first and after the last.</summary>
    public class AnimationCurve
    {
        readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

        public float Evaluate(float time)
        {
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe from = keys[i - 1], to = keys[i];
                if (time <= to.time)
                    return from.value + (to.value - from.value) * (time - from.time) / (to.time - from.time);
            }
            return keys[keys.Length - 1].value;
        }
    }
}
