// Stand-in for the Unity engine, not the engine: values, time, input, settings and the components that the game's
// scripts use. It plays no audio and simulates no physics; it writes what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

    /// <summary>
    /// Imitates the Unity types that the game's scripts use, keeping their state in static classes
    /// and components; most setters that change something a player would notice report it through
    /// Engine.Say instead of acting on it.
    /// </summary>
    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion {
        public static Quaternion identity => default;
    }

    public struct LayerMask {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    /// <summary>
    /// The header text is dropped here, whereas Unity keeps it to label the field in the Inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>Waits that many seconds of scaled time.</summary>
    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A started routine, to stop it by.</summary>
    public class Coroutine { internal IEnumerator routine; }

    public class AsyncOperation {
        /// <summary>While false, the loaded scene is held back.</summary>
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Time {
        internal static float scale = 1;
        public static float deltaTime { get; internal set; }
        public static float timeScale {
            get => scale;
            set { if (scale != value) { Engine.Say($"[time] scale {value}"); } scale = value; }
        }
    }

    public static class Random {
        static readonly System.Random random = new System.Random();
        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public int fingerId;
        public TouchPhase phase;
        internal bool onButton;
    }

    public static class Input {
        internal static readonly List<Touch> touches = new List<Touch>(), queued = new List<Touch>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Screen {
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public static class Application {
        public static void Quit() { Engine.Say("[quit]"); Engine.quit = true; }
    }

    /// <summary>Kept in a file of key=value lines, whose path Engine.Reset sets.</summary>
    public static class PlayerPrefs {
        internal static string path;
        internal static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; }

        /// <summary>
        /// Values set by SetInt stay in memory until this writes them; Unity also writes
        /// preferences to disk when the application quits, but Application.Quit here does not save
        /// them.
        /// </summary>
        public static void Save() {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class Material {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component {
        public Material material = new Material();
    }

    public class Animator : Behaviour {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;

        public void SetBool(string name, bool value) {
            if (GetBool(name) != value) { Engine.Say($"[anim] {gameObject.name} {name} {(value ? "on" : "off")}"); }
            bools[name] = value;
        }

        public override bool enabled {
            get => base.enabled;
            set { if (base.enabled != value) { Engine.Say($"[anim] {gameObject.name} {(value ? "plays" : "stops")}"); } base.enabled = value; }
        }
    }

    public class AudioClip : Object {
        public float length;
    }

    /// <summary>A sound plays until Stop, or by itself until its clip's length has passed, unless it loops.</summary>
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop, playOnAwake;
        bool playing, muted;
        float level = 1;
        double startedAt;

        string Name => clip ? clip.name : gameObject.name;
        public bool isPlaying => playing && (loop || Engine.realNow - startedAt < (clip ? clip.length : 0) - 1e-6);

        public void Play() { playing = true; startedAt = Engine.realNow; Engine.Say($"[sound] {Name} plays"); }
        public void Stop() { playing = false; Engine.Say($"[sound] {Name} stops"); }

        public bool mute {
            get => muted;
            set { if (muted != value) { Engine.Say($"[sound] {Name} {(value ? "muted" : "unmuted")}"); } muted = value; }
        }

        public float volume {
            get => level;
            set { level = value; Engine.Say($"[sound] {Name} volume {value}"); }
        }

        internal override void Awaken() { if (playOnAwake && enabled) { Play(); } }
    }

    public class Rigidbody2D : Component {
        bool on = true;

        /// <summary>
        /// Only reports the force; unlike Unity, which adds it to the body's motion, nothing here
        /// moves.
        /// </summary>
        public void AddForce(Vector2 force) { Engine.Say($"[force] {gameObject.name} {force}"); }

        /// <summary>Off: the body takes part in no contact.</summary>
        public bool simulated {
            get => on;
            set { if (on != value) { Engine.Say($"[physics] {gameObject.name} {(value ? "on" : "off")}"); } on = value; }
        }
    }

    /// <summary>A box of that size about its object's position.</summary>
    public class Collider2D : Behaviour {
        public bool isTrigger;
        public Vector2 size;

        internal float Distance(Vector2 point) {
            var p = transform.position;
            var dx = Math.Max(Math.Abs(point.x - p.x) - size.x / 2, 0);
            var dy = Math.Max(Math.Abs(point.y - p.y) - size.y / 2, 0);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }

    public class Collision2D {
        public GameObject gameObject { get; }
        public Collision2D(GameObject other) { gameObject = other; }
    }

    public static class Physics2D {
        /// <summary>The active colliders on those layers within the radius of the point.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Engine.objects.Where(o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0)
                .SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled && c.Distance(point) <= radius).ToArray();

        /// <summary>Two objects meet: each one's scripts get OnTriggerEnter2D when either collider is a trigger,
        /// else OnCollisionEnter2D. None for an inactive object or a body that is not simulated.</summary>
        public static bool Contact(GameObject a, GameObject b) {
            foreach (var o in new[] { a, b }) {
                if (!o || !o.activeInHierarchy || o.GetComponent<Rigidbody2D>() is { simulated: false }) { return false; }
            }
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (ca.isTrigger || cb.isTrigger) {
                a.SendMessage("OnTriggerEnter2D", cb);
                b.SendMessage("OnTriggerEnter2D", ca);
            }else {
                a.SendMessage("OnCollisionEnter2D", new Collision2D(b));
                b.SendMessage("OnCollisionEnter2D", new Collision2D(a));
            }
            return true;
        }
    }
}
