// Stand-in for Unity's value types and static services (vectors, colour, Random, Debug, Input,
// Screen, PlayerPrefs), with only the members that the scripts and the host use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00})");
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green => new Color(0, 1, 0);
        public static Color white => new Color(1, 1, 1);
        public override string ToString() => FormattableString.Invariant($"({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})");
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// Unity's float Range can return maxInclusive; here NextDouble stays below 1, so the
        /// maximum is never returned.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    /// <summary>The host sets the mouse position in screen pixels.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    /// <summary>Int keys in a plain text file (key=value lines) in the working directory, read on
    /// first use and written by Save().</summary>
    public static class PlayerPrefs
    {
        /// <summary>Stand-in only: where the keys are kept.</summary>
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, int> keys;

        static Dictionary<string, int> Keys => keys ??= File.Exists(path)
            ? File.ReadLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        internal static void Reload() => keys = null;

        public static int GetInt(string key, int defaultValue = 0) => Keys.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => Keys[key] = value;
        public static void DeleteAll() => Keys.Clear();
        /// <summary>
        /// Only Save writes the file; Unity also writes when the application quits. Here a new
        /// launch rereads the file and drops unsaved keys.
        /// </summary>
        public static void Save() => File.WriteAllLines(path, Keys.Select(k => k.Key + "=" + k.Value));
    }
}
