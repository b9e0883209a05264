// Stand-in for the Unity engine's small parts: math structs, assets, audio, PlayerPrefs, Random, Debug, Time, Screen, Application, JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x; public float y; public float z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) { this.x = x; this.y = y; this.z = 0; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")"; }
        internal static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        internal static Vector3 Sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
    }

    public struct Vector2
    {
        public float x; public float y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() { return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ")"; }
    }

    // Only identity is used; rotations are not modelled.
    public struct Quaternion { public static Quaternion identity { get { return default(Quaternion); } } }

    public struct Color
    {
        public float r; public float g; public float b; public float a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color blue { get { return new Color(0, 0, 1, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public override string ToString() { return "RGBA(" + r.ToString("0.000") + ", " + g.ToString("0.000") + ", " + b.ToString("0.000") + ", " + a.ToString("0.000") + ")"; }
    }

    public struct Mathf { public static float Sqrt(float f) { return (float)Math.Sqrt(f); } }

    public sealed class Sprite : Object { }
    public sealed class AudioClip : Object { }
    public sealed class Camera : Behaviour { }

    // No sound device: the source only keeps its settings and whether it plays.
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        internal override void OnCloned() { isPlaying = false; }
    }

    // Kept in memory; read lazily from PlayerPrefs.txt in persistentDataPath, written on Save and at exit.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> data;
        static string file;
        static bool dirty, hooked;

        static Dictionary<string, object> Data { get { if (data == null) Load(); return data; } }

        static void Load()
        {
            file = Path.Combine(Application.persistentDataPath, FileName);
            data = new Dictionary<string, object>();
            dirty = false;
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), value = Unescape(p[2]);
                    if (p[0] == "i" && int.TryParse(value, out int i)) data[key] = i;
                    else if (p[0] == "s") data[key] = value;
                }
            }
            if (!hooked)
            {
                hooked = true;
                AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { if (data != null && dirty) Save(); } catch (Exception) { } };
            }
        }

        internal static void Drop() { data = null; dirty = false; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { Data[key] = value; dirty = true; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { Data[key] = value ?? ""; dirty = true; }

        public static void Save()
        {
            if (data == null) return;
            var sb = new StringBuilder();
            foreach (var kv in data)
                sb.Append(kv.Value is int ? "i" : "s").Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value.ToString())).Append('\n');
            File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
            dirty = false;
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message == null ? "Null" : message.ToString()); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        // The upper bound is excluded; min when max <= min.
        public static int Range(int minInclusive, int maxExclusive) { return maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive); }
        // Both bounds included.
        public static float Range(float minInclusive, float maxInclusive)
        {
            float t = rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);
            return minInclusive + (maxInclusive - minInclusive) * t;
        }
    }

    // Game time, advanced by EngineHost.DeltaTime each frame.
    public static class Time { public static float time { get { return (float)World.now; } } }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here; Unity gives the size of the actual screen or window.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }
        /// <summary>
        /// The working directory here, so PlayerPrefs.txt lands wherever the process was started;
        /// Unity gives a per-application user data folder.
        /// </summary>
        public static string persistentDataPath { get { return Environment.CurrentDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
    }

    // Public fields, enums as numbers, case-sensitive names; missing members keep their defaults.
    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json with IncludeFields also fills public properties and never private
        /// fields, whereas Unity's JsonUtility fills only serialized fields, private ones marked
        /// SerializeField included, and no properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public sealed class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            // Copies the screen point unchanged and always returns true; Unity casts a ray from
            // the camera onto the rectangle's plane and returns false when it misses.
            worldPoint = screenPoint;
            return true;
        }
    }
}
