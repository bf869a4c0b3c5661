// Stand-in for the Unity engine, not the engine: its frame loop, coroutines, invokes and scene loads, driven by the
// host and the tests. It draws nothing; Say writes one line for each thing a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine {

    public static class Engine {
        /// <summary>Seconds of one frame; one fixed step per frame.</summary>
        public const float Step = 0.02f;
        /// <summary>The build scenes: their names and the code that builds their objects.</summary>
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static bool quit { get; internal set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Repeat> invokes = new List<Repeat>();
        internal static readonly List<(int scene, LoadSceneMode mode, AsyncOperation op)> loads = new List<(int, LoadSceneMode, AsyncOperation)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine, double until)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        internal static bool building;
        internal static int activeScene = -1;
        internal static double now, realNow;

        internal class Repeat { public MonoBehaviour owner; public string method; public double next; public float rate; }

        /// <summary>A fresh engine with no scene, keeping PlayerPrefs in the given file.</summary>
        public static void Reset(string playerPrefsPath) {
            foreach (var o in objects) { o.destroyed = true; }
            objects.Clear(); invokes.Clear(); loads.Clear(); routines.Clear(); scenes.Clear();
            Input.touches.Clear(); Input.queued.Clear();
            now = realNow = 0; activeScene = -1; quit = false;
            Time.scale = 1; Time.deltaTime = 0; Screen.sleepTimeout = SleepTimeout.SystemSetting;
            PlayerPrefs.path = playerPrefsPath; PlayerPrefs.values = null;
            Advertisement.ready = false; EventSystem.current = null;
        }

        /// <summary>Runs the engine for that many seconds of frames, or until the game quits.</summary>
        public static void Run(float seconds) {
            for (var n = (int)Math.Round(seconds / Step); n > 0 && !quit; n--) { Frame(); }
        }

        /// <summary>A touch that begins in the next frame, on the screen or on a button.</summary>
        public static void Tap(bool onButton) {
            Input.queued.Add(new Touch { fingerId = Input.queued.Count, phase = TouchPhase.Began, onButton = onButton });
        }

        /// <summary>The live scripts of active objects, in the order their objects were made.</summary>
        public static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.ToArray().Where(o => o && o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => b.awoken && b.enabled && b).ToArray();

        /// <summary>Takes a prefab out of the scene: it is copied by Instantiate and is never run itself.</summary>
        public static GameObject Prefab(GameObject go) {
            objects.Remove(go);
            foreach (var c in go.transform.children) { Prefab(c.gameObject); }
            return go;
        }

        static void Frame() {
            foreach (var l in loads.ToArray()) {
                if (l.op.allowSceneActivation) { loads.Remove(l); Load(l.scene, l.mode); }
            }
            Time.deltaTime = Step * Time.timeScale;
            now += Time.deltaTime;
            realNow += Step;
            Input.touches.AddRange(Input.queued);
            Input.queued.Clear();

            foreach (var b in Behaviours()) {
                if (!b.started && b) { b.started = true; Call(b, "Start"); }
            }
            if (Time.timeScale > 0) { Each("FixedUpdate"); }
            Each("Update");
            foreach (var r in routines.ToArray()) {
                if (!r.owner) { routines.Remove(r); }
                else if (now >= r.until - 1e-6) { routines.Remove(r); Resume(r.owner, r.routine); }
            }
            foreach (var i in invokes.ToArray()) {
                while (invokes.Contains(i) && i.owner && now >= i.next - 1e-6) { i.next += i.rate; Call(i.owner, i.method); }
            }
            Input.touches.Clear();
        }

        static void Each(string message) {
            foreach (var b in Behaviours()) {
                if (b && b.started && b.enabled && b.gameObject.activeInHierarchy) { Call(b, message); }
            }
        }

        // Runs up to the next yield: WaitForSeconds waits in scaled time, anything else one frame.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
            if (routine.MoveNext()) {
                routines.Add((owner, routine, routine.Current is WaitForSeconds w ? now + w.seconds : now));
            }
        }

        static void Load(int index, LoadSceneMode mode) {
            if (mode == LoadSceneMode.Single) {
                foreach (var o in objects.ToArray()) {
                    var root = o.transform;
                    while (root.parent) { root = root.parent; }
                    if (!root.gameObject.keep) { Remove(o); }
                }
                activeScene = index;
            }
            building = true;
            scenes[index].build();
            building = false;
            Say($"[scene] {scenes[index].name} loaded");
            foreach (var o in objects.ToArray()) { Wake(o); }
        }

        internal static void Remove(GameObject go) {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.transform.children.ToArray()) { Remove(c.gameObject); }
        }

        /// <summary>Awake for the scripts of an active object and its children that have not had it.</summary>
        internal static void Wake(GameObject go) {
            if (!go.activeInHierarchy) { return; }
            foreach (var c in go.components.ToArray()) {
                if (!go) { return; }
                if (!c.awoken) { c.awoken = true; c.Awaken(); }
            }
            foreach (var t in go.transform.children.ToArray()) { Wake(t.gameObject); }
        }

        /// <summary>Calls a script's method by name, private ones too, as the engine sends its messages.</summary>
        internal static void Call(MonoBehaviour b, string name, object arg = null) {
            var m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        public static void Say(string line) {
            if (!building) { Console.WriteLine(line); }
        }
    }
}
