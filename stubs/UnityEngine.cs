// Stand-in for the Unity engine's core (UnityEngine): objects, the scene tree, components and the
// player loop. Not the engine: a plain stand-in that lets the game's scripts run. Engine.Frame plays
// one frame; Engine.Reset drops the whole scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        [NonSerialized] internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original) {
            if (original is GameObject go) return Engine.Copy(go);
            // Unlike Unity, which copies a component's whole GameObject and returns the matching
            // component of the copy, this stub clones only the object itself, shallowly, and
            // attaches the clone to no GameObject.
            Object copy = (Object)original.MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }
        public static void Destroy(Object obj) { Engine.doomed.Add(obj); }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        public static void DontDestroyOnLoad(Object obj) { }   // no scene is ever unloaded here
        public static Object FindObjectOfType(Type type) {
            return Engine.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components).FirstOrDefault(c => type.IsInstanceOfType(c));
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        [NonSerialized] public readonly Transform transform = new Transform();
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name) {
            this.name = name;
            Attach(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value) {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type) {
            Component c = Attach((Component)Activator.CreateInstance(type));
            if (c is MonoBehaviour b) Engine.Refresh(b);
            return c;
        }
        internal Component Attach(Component c) {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() {
            foreach (Component c in components) if (c is T found) return found;
            return default(T);
        }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) received |= Engine.Call(b, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>
        /// A tag that no object carries gives an empty array in this stub, whereas Unity throws for
        /// a tag that is not defined in its tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object {
        [NonSerialized] public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        // Positions only add up; rotation and scale do not move children here.
        public Vector3 position {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        public Transform parent {
            get { return parentTransform; }
            set { Reparent(value); Engine.Refresh(gameObject); }
        }
        internal void Reparent(Transform value) {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
        public Transform GetChild(int index) { return children[index]; }
        public int childCount { get { return children.Count; } }
    }

    public class Behaviour : Component {
        bool isEnabled = true;
        public bool enabled {
            get { return isEnabled; }
            set {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b) Engine.Refresh(b);
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        [NonSerialized] internal bool awoken, started, live;

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Engine.clock + time, repeat = repeatRate });
        }
        public void CancelInvoke(string methodName) {
            Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);
        }
        public void StartCoroutine(IEnumerator routine) { Engine.Step(this, routine); }
    }

    /// <summary>
    /// The player loop: Start before a behaviour's first Update, Update, due Invokes (scaled time, a
    /// repeating one at most once a frame), coroutines, LateUpdate, end-of-frame coroutines, then the
    /// frame's Destroy calls. An exception in any message is printed and the loop goes on.
    /// </summary>
    public static class Engine {
        internal class Invocation { public MonoBehaviour target; public string method; public double due; public float repeat; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static double clock;
        static List<KeyValuePair<MonoBehaviour, IEnumerator>> nextFrame = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static List<KeyValuePair<MonoBehaviour, IEnumerator>> endOfFrame = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        public static void Reset() {
            foreach (GameObject o in objects) {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
            }
            objects.Clear();
            invokes.Clear();
            doomed.Clear();
            nextFrame.Clear();
            endOfFrame.Clear();
            clock = 0;
            Time.timeScale = 1f;
        }

        public static void Frame(float seconds) {
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            MonoBehaviour[] behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.live).ToArray();
            foreach (MonoBehaviour b in behaviours) {
                if (b.live && !b.started) {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours) if (b.live) Call(b, "Update");
            foreach (Invocation i in invokes.ToArray()) {
                if (i.due > clock || !invokes.Contains(i)) continue;
                if (i.repeat < 0) invokes.Remove(i);
                else i.due = Math.Max(i.due + i.repeat, clock + 1e-9);
                Call(i.target, i.method);
            }
            Resume(ref nextFrame);
            foreach (MonoBehaviour b in behaviours) if (b.live) Call(b, "LateUpdate");
            Resume(ref endOfFrame);
            while (doomed.Count > 0) {
                Object[] batch = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in batch) Kill(o);
            }
        }

        internal static bool Call(MonoBehaviour b, string name, object value = null) {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return false;
            try {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e) {
                Exception error = e.GetBaseException();
                Console.WriteLine(b.GetType().Name + "." + name + ": " + error.GetType().Name + ": " + error.Message);
            }
            return true;
        }

        static MethodInfo Method(Type type, string name) {
            var key = new KeyValuePair<Type, string>(type, name);
            if (!methods.TryGetValue(key, out MethodInfo found)) {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = found;
            }
            return found;
        }

        /// <summary>
        /// Every yielded value other than WaitForEndOfFrame resumes on the next frame in this stub,
        /// WaitForSeconds included. Unity instead holds a WaitForSeconds coroutine for the given
        /// scaled time.
        /// </summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine) {
            try {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e) {
                Console.WriteLine(owner.GetType().Name + " coroutine: " + e.GetType().Name + ": " + e.Message);
                return;
            }
            (routine.Current is WaitForEndOfFrame ? endOfFrame : nextFrame).Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
        }

        static void Resume(ref List<KeyValuePair<MonoBehaviour, IEnumerator>> waiting) {
            var due = waiting;
            waiting = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
            // A destroyed owner equals null, so its coroutines end. Unity also stops them when the
            // owner's GameObject is deactivated, but an inactive owner's coroutines keep running
            // here.
            foreach (var pair in due) if (pair.Key != null) Step(pair.Key, pair.Value);
        }

        /// <summary>Awake on first activation, then OnEnable or OnDisable as the state changes.</summary>
        internal static void Refresh(GameObject go) {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) Refresh(b);
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Refresh(MonoBehaviour b) {
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken) {
                b.awoken = true;
                Call(b, "Awake");
            }
            bool on = active && b.enabled && !b.destroyed;
            if (on != b.live) {
                b.live = on;
                Call(b, on ? "OnEnable" : "OnDisable");
            }
        }

        static void Kill(Object o) {
            if (o.destroyed) return;
            if (o is GameObject go) {
                go.transform.parent?.children.Remove(go.transform);
                Bury(go);
            }
            else if (o is Component c) {
                c.gameObject.components.Remove(c);
                Bury(c);
            }
            else o.destroyed = true;
        }

        static void Bury(GameObject go) {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components.ToArray()) Bury(c);
            foreach (Transform child in go.transform.children.ToArray()) Bury(child.gameObject);
        }

        static void Bury(Component c) {
            c.destroyed = true;
            if (!(c is MonoBehaviour b)) return;
            Refresh(b);
            if (b.awoken) Call(b, "OnDestroy");
            invokes.RemoveAll(i => ReferenceEquals(i.target, b));
        }

        /// <summary>
        /// Copies a GameObject tree. Like Unity it copies the engine's own state and the scripts'
        /// public fields, and points references into the tree at the copies.
        /// </summary>
        internal static GameObject Copy(GameObject original) {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = Clone(original, map);
            foreach (var pair in map) {
                for (Type t = pair.Key.GetType(); t != typeof(object); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        // An array is cloned with its elements remapped, but any other reference,
                        // such as a List or a Dictionary, is shared with the original. Unity gives
                        // the copy its own List and leaves a Dictionary field at its initializer.
                        if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && (f.IsPublic || t.Assembly == typeof(Object).Assembly))
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                    }
                }
            }
            Refresh(root);
            return root;
        }

        static GameObject Clone(GameObject original, Dictionary<Object, Object> map) {
            var copy = new GameObject(original.name);
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components) {
                if (!(c is Transform)) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, map).transform.Reparent(copy.transform);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map) {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array) {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }
}
