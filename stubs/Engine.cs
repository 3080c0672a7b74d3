// Stand-in for the rest of the Unity engine surface that the scripts call: maths types, Time,
// Input, Screen, PlayerPrefs, Application, Debug, Random, inspector attributes, physics,
// animation, audio and gizmos. Sprites and clips are blank named placeholders; sounds and
// gizmos are printed, not played or drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        /// <summary>Rotation about z, then x, then y, by angles in degrees.</summary>
        public static Quaternion Euler(Vector3 e)
        {
            double r = Math.PI / 360;
            double cx = Math.Cos(e.x * r), sx = Math.Sin(e.x * r), cy = Math.Cos(e.y * r), sy = Math.Sin(e.y * r), cz = Math.Cos(e.z * r), sz = Math.Sin(e.z * r);
            return new Quaternion((float)(sx * cy * cz + cx * sy * sz), (float)(cx * sy * cz - sx * cy * sz), (float)(cx * cy * sz - sx * sy * cz), (float)(cx * cy * cz + sx * sy * sz));
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Cross(u, v) * 2;
            return v + t * q.w + Cross(u, t);
        }

        static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a); }
    }

    /// <summary>time and deltaTime are scaled by timeScale; the host advances them each frame.</summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 acceleration { get; internal set; }
        /// <summary>True in the one frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        internal static void NextFrame() { down = new HashSet<KeyCode>(pressed); pressed.Clear(); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen { public static int sleepTimeout; }

    /// <summary>
    /// Values live in memory and go to a plain text file (key TAB value a line) on Save and on
    /// Application.Quit; the file is read at first use. Its path is the PLAYERPREFS_PATH environment
    /// variable, or PlayerPrefs.txt in the working folder.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt"; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(Path) ? File.ReadAllLines(Path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        /// <summary>
        /// Any value whose text parses as an int is returned, even one stored with SetString; Unity
        /// keeps each key's type and gives the default for a key of another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue; }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteAll() { values = new Dictionary<string, string>(); }
        public static void Save() { File.WriteAllLines(Path, Values.Select(p => p.Key + "\t" + p.Value)); }
    }

    public static class Application
    {
        public static void Quit() { PlayerPrefs.Save(); Host.quitRequested = true; }
        /// <summary>
        /// Only prints the address, where Unity would open it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>From min up to max - 1.</summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public class Collider : Component { public bool enabled = true; }

    public class CharacterController : Collider
    {
        /// <summary>Moves by motion; the scene's ground is the plane y = 0, which it does not pass.</summary>
        public void Move(Vector3 motion)
        {
            // Returns nothing, where Unity returns CollisionFlags, and no collider but the ground
            // plane stops the motion.
            var position = transform.position + motion;
            transform.position = new Vector3(position.x, Math.Max(position.y, 0), position.z);
        }
    }

    /// <summary>
    /// Only stores the flag: nothing here moves the body, while Unity applies gravity to it each
    /// physics step.
    /// </summary>
    public class Rigidbody : Component { public bool useGravity = true; }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
    }

    public class Canvas : Behaviour { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    /// <summary>Prints the clip that plays, and nothing while muted.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        /// <summary>
        /// Stays true after Play until Stop, while Unity clears it once the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Print(clip); }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { Print(oneShot); }
        void Print(AudioClip c) { if (!mute) Console.WriteLine("sound " + name + ": " + (c == null ? "none" : c.name)); }
    }

    /// <summary>Prints what the editor would draw.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { Console.WriteLine("gizmo sphere " + center + " r " + radius + " " + color); }
        public static void DrawWireCube(Vector3 center, Vector3 size) { Console.WriteLine("gizmo wire cube " + center + " size " + size + " " + color); }
    }
}
