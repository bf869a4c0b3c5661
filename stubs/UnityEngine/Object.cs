// Stand-in for the Unity engine, not the engine: objects, components and behaviours, with only the members
// that the game's scripts, the host and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public class Object {
        static int lastId;
        int id = ++lastId;
        internal bool destroyed;
        public string name { get; set; }

        internal virtual bool alive => !destroyed;
        public int GetInstanceID() => id;

        // A destroyed object is false and equal to null, as in the engine.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.alive;
        public static bool operator ==(Object a, Object b) => (a || b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) {
            if (obj is not GameObject go || !go) { return; }
            Engine.Say($"[gone] {go.name}");
            go.transform.SetParent(null);
            Engine.Remove(go);
        }

        /// <summary>Keeps a root object through Single scene loads.</summary>
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).keep = true; }

        /// <summary>Copies the object with its children and components into the scene; the scripts only pass
        /// Quaternion.identity.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.eulerAngles = default;
            Engine.Say($"[spawn] {copy.name}");
            if (!Engine.building) { Engine.Wake(copy); }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent) {
            var go = (GameObject)original.MemberwiseClone();
            go.id = ++lastId;
            go.components = new List<Component>();
            foreach (var c in original.components) {
                var k = (Component)c.MemberwiseClone();
                k.id = ++lastId;
                k.gameObject = go;
                k.awoken = k.started = false;
                go.components.Add(k);
            }
            go.transform = go.GetComponent<Transform>();
            go.transform.children = new List<Transform>();
            go.transform.parent = null;
            go.transform.SetParent(parent);
            Engine.objects.Add(go);
            foreach (var child in original.transform.children) { Copy(child.gameObject, go.transform); }
            return go;
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public int layer;
        internal bool keep;
        internal List<Component> components = new List<Component>();
        public Transform transform { get; internal set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            var c = new T { gameObject = this };
            components.Add(c);
            if (!Engine.building && alive && activeInHierarchy) { Engine.Wake(this); }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value) {
            if (activeSelf == value) { return; }
            activeSelf = value;
            Engine.Say($"[{(value ? "show" : "hide")}] {name}");
            if (value && !Engine.building) { Engine.Wake(this); }
        }

        /// <summary>Calls the method of that name, private ones too, on every script of this object.</summary>
        public void SendMessage(string methodName, object value) {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) { Engine.Call(b, methodName, value); }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        internal override bool alive => !destroyed && gameObject;
        internal virtual void Awaken() { }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Transform : Component {
        public Vector3 localPosition, eulerAngles;
        public Transform parent { get; internal set; }
        internal List<Transform> children = new List<Transform>();

        public Vector3 position {
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value - parent.position : value;
        }

        public void SetParent(Transform p) {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        /// <summary>Turns about an axis through the point; the position turns in the x-y plane, as a 2D game
        /// only turns about z.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle) {
            double r = angle * Math.PI / 180;
            var d = position - point;
            position = point + new Vector3((float)(d.x * Math.Cos(r) - d.y * Math.Sin(r)), (float)(d.x * Math.Sin(r) + d.y * Math.Cos(r)), d.z);
            eulerAngles = eulerAngles + axis * angle;
        }
    }

    public class Behaviour : Component {
        public virtual bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour {
        internal override void Awaken() { Engine.Call(this, "Awake"); }

        /// <summary>Runs the routine at once up to its first yield.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); return new Coroutine { routine = routine }; }

        /// <summary>A stopped routine is not resumed again.</summary>
        public void StopCoroutine(Coroutine coroutine) { Engine.routines.RemoveAll(r => r.routine == coroutine.routine); }

        /// <summary>Stops only coroutines started by name, as the engine does; the scripts start none so.</summary>
        public void StopCoroutine(string methodName) { }

        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, next = Engine.now + time, rate = repeatRate });
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }

        /// <summary>The engine's log, not the screen.</summary>
        public static void print(object message) { Console.Error.WriteLine(message); }
    }
}
