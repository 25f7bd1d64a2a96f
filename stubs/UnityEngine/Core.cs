// Stand-in for the Unity engine: the attributes, values, time, input and settings that the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Degrees, turned about z, then x, then y, as the engine does.
        public static Quaternion Euler(Vector3 euler) => Axis(euler.y, 0, 1, 0) * Axis(euler.x, 1, 0, 0) * Axis(euler.z, 0, 0, 1);

        static Quaternion Axis(float degrees, float x, float y, float z)
        {
            float half = degrees * Mathf.Deg2Rad / 2, sin = MathF.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z), t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            float length = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI, Deg2Rad = MathF.PI / 180;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        // Both ends can come out.
        public static float Range(float min, float max) => min + (max - min) * (source.Next(0x1000001) / (float)0x1000000);
        public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Here deltaTime is a fixed 0.02 seconds times the time scale, so every step is the same
        /// length; in Unity it is the measured time of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public enum KeyCode { A, D, LeftArrow, RightArrow, Escape, Mouse0 }

    public static class Input
    {
        // The host holds keys and presses them; a press lasts the step in which it was made.
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in this static dictionary for the life of the process, whereas Unity's
        /// PlayerPrefs are saved to disk.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) => prefs.TryGetValue(key, out object value) ? (int)value : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out object value) ? (float)value : defaultValue;
        public static void SetFloat(string key, float value) => prefs[key] = value;
    }

    public static class Application
    {
        // The host runs while this holds.
        public static bool isPlaying = true;
        public static void Quit() => isPlaying = false;
    }
}
