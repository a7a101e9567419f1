// Stand-in for the rest of the Unity engine's API (UnityEngine) that the game calls: values, time,
// screen, camera, storage, resources, textures, physics colliders, particles, renderers and audio.
// Not the engine: nothing is drawn or played; where Unity would show or play something, one short
// line is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return FormattableString.Invariant($"({x:0.#}, {y:0.#}, {z:0.#})"); }
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public override string ToString() { return FormattableString.Invariant($"({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})"); }
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
        public static bool operator !=(Rect a, Rect b) { return !(a == b); }
        public override bool Equals(object other) { return other is Rect r && this == r; }
        public override int GetHashCode() { return HashCode.Combine(x, y, width, height); }
    }

    public static class Mathf {
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
    }

    public static class Time {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float time { get { return (float)Engine.clock; } }
    }

    public static class Screen {
        /// <summary>
        /// Fixed, writable fields here; in Unity these are read-only properties that give the
        /// current window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public class Camera : Behaviour {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 1f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        /// <summary>An orthographic camera centred on its position, orthographicSize world units half-height.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) {
            float pixelsPerUnit = Screen.height / (2f * orthographicSize);
            Vector3 offset = position - transform.position;
            return new Vector3(Screen.width / 2f + offset.x * pixelsPerUnit, Screen.height / 2f + offset.y * pixelsPerUnit, offset.z);
        }
    }

    public static class Application {
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
    }

    /// <summary>Keeps its values in a file beside the program, so they last between runs.</summary>
    public static class PlayerPrefs {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values {
            get {
                if (values == null) {
                    values = new Dictionary<string, string>();
                    if (File.Exists(file)) {
                        foreach (string[] pair in File.ReadAllLines(file).Select(l => l.Split('\t', 2))) values[pair[0]] = pair[1];
                    }
                }
                return values;
            }
        }

        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static int GetInt(string key, int defaultValue) { return int.TryParse(GetString(key, null), out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        /// <summary>
        /// Every set and DeleteAll rewrites the whole file straight away, whereas Unity keeps
        /// changes in memory until PlayerPrefs.Save or quitting.
        /// </summary>
        public static void SetString(string key, string value) {
            Values[key] = value;
            Save();
        }
        public static void DeleteAll() {
            Values.Clear();
            Save();
        }
        static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value)); }
    }

    /// <summary>Loads files under Resources/ beside the program; null when there is none.</summary>
    public static class Resources {
        public static T Load<T>(string path) where T : Object {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0) return null;
            // Gives an empty AudioClip, or a 1 by 1 Texture2D for any other type, named with the
            // whole path passed in; Unity loads the real asset and names it after its file.
            Object asset = typeof(T).IsAssignableFrom(typeof(AudioClip)) ? new AudioClip() : new Texture2D(1, 1, TextureFormat.ARGB32, false);
            asset.name = path;
            return asset as T;
        }
    }

    public class Texture : Object {
        public int width, height;
    }

    public enum TextureFormat { ARGB32 }

    public class Texture2D : Texture {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
            this.width = width;
            this.height = height;
        }
        /// <summary>
        /// Only prints a line; Unity copies the screen pixels into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) {
            Console.WriteLine("screen read: " + source.width + "x" + source.height);
        }
        public void Apply() { }
    }

    public class Material : Object {
        public Texture mainTexture;
    }

    public class Renderer : Component {
        [NonSerialized] Material ownMaterial;
        public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
    }

    public class Collider : Component {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class ParticleSystem : Component {
        Color startColor = Color.white;
        bool loop = true;

        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public Color startColor { get { return system.startColor; } set { system.startColor = value; } }
            public bool loop { get { return system.loop; } set { system.loop = value; } }
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public void Play() { Console.WriteLine("sound: " + clip?.name + (loop ? " (loop)" : "")); }
        public void Stop() { Console.WriteLine("sound: loop stopped"); }
        public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("sound: " + oneShot?.name); }
    }

    public class WaitForEndOfFrame { }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute {
        /// <summary>
        /// The type is ignored; Unity adds the required component when this one is added.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute {
        public AddComponentMenu(string menuName) { }
    }
}
