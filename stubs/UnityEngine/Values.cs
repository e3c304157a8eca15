// Stand-in for Unity's value types and static services (vectors, colour, maths, random, time,
// logging, input, screen and quality settings), as the game calls them.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    [Serializable]
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    [Serializable]
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }

        public static Color operator /(Color c, float d) { return new Color(c.r / d, c.g / d, c.b / d, c.a / d); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static int Min(int a, int b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static int Max(int a, int b) { return a > b ? a : b; }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    }

    public static class Random
    {
        private static System.Random _random = new System.Random();

        /// <summary>Restarts the sequence from a seed, so a run can be repeated.</summary>
        public static void InitState(int seed) { _random = new System.Random(seed); }

        /// <summary>max is exclusive; when max &lt;= min, min is returned.</summary>
        public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }

        /// <summary>max is inclusive.</summary>
        public static float Range(float min, float max) { return min + (float)_random.NextDouble() * (max - min); }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Read-only in this stub and tied to Engine.FrameTime, unlike Unity, where fixedDeltaTime
        /// can also be set.
        /// </summary>
        public static float fixedDeltaTime { get { return Engine.FrameTime; } }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        /// <summary>Plain log lines go to standard error only when UNITY_LOG is set; errors always do.</summary>
        private static readonly bool _verbose = Environment.GetEnvironmentVariable("UNITY_LOG") != null;

        public static void Log(object message) { if (_verbose) Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine("exception: " + exception); }
    }

    public enum KeyCode
    {
        None, Escape, Space, Comma, Minus, Period, Equals, D, F, H, L, M, P, LeftShift, RightShift
    }

    public static class Input
    {
        private static readonly System.Collections.Generic.HashSet<KeyCode> _down = new System.Collections.Generic.HashSet<KeyCode>();
        private static bool _tapped;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 ever reads as pressed, and after Tap both down and up are true in the same
        /// frame, unlike Unity, which reports a press and its release in the frames where each
        /// happens.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && _tapped; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _tapped; }
        public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
        /// <summary>
        /// In this stub GetKey is true only in the one frame after Press, exactly like GetKeyDown,
        /// unlike Unity, where GetKey stays true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return _down.Contains(key); }

        /// <summary>The host presses keys for the next frame.</summary>
        public static void Press(params KeyCode[] keys) { _down.UnionWith(keys); }

        /// <summary>The host taps the screen: the button goes down and up in the next frame.</summary>
        public static void Tap() { _tapped = true; }

        internal static void EndFrame()
        {
            _down.Clear();
            _tapped = false;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer, Android, WP8Player
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        /// <summary>
        /// Always a fixed 1280 by 720 in this stub, unlike Unity, which reports the display's
        /// actual resolution.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = 1280, height = 720 }; } }
    }

    public static class SystemInfo
    {
        /// <summary>This machine's memory in megabytes.</summary>
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }
    }

    public static class QualitySettings
    {
        private static int _level = 1;

        public static string[] names { get { return new[] { "Fastest", "Fast" }; } }
        public static int GetQualityLevel() { return _level; }
        public static void SetQualityLevel(int index) { _level = index; }
    }
}
