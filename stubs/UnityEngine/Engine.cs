// Stand-in for the Unity engine's object model and player loop (UnityEngine.Object, GameObject,
// Component, Transform, Behaviour, MonoBehaviour, coroutines, Time, scene loading). Plain, with
// the Unity behaviour the game's scripts rely on; the start program drives its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { Engine.toDestroy.Add(obj); }

        /// <summary>Keeps the root object across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            // A non-root object is silently skipped here; Unity also keeps only root objects, but
            // it logs a warning.
            if (go != null && go.transform.parent == null) go.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool active = true;
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag is set that is not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.all.Add(this);
            Engine.roots.Add(transform);
            foreach (Type t in componentTypes.Where(t => t != typeof(RectTransform)))
                AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b)
            {
                Engine.behaviours.Add(b);
                if (activeInHierarchy) Engine.Refresh(this);
            }
            return c;
        }

        public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        /// <summary>Active objects only.</summary>
        public static GameObject Find(string name) { return Engine.all.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    /// <summary>Keeps the values set on it; no matrix maths.</summary>
    public class Transform : Component
    {
        /// <summary>
        /// These fields never update one another, so setting eulerAngles leaves rotation unchanged
        /// and position leaves localPosition unchanged, unlike Unity, where each one follows the
        /// other.
        /// </summary>
        public Vector3 position, localPosition, eulerAngles, localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                (parentTransform == null ? Engine.roots : parentTransform.children).Remove(this);
                parentTransform = value;
                (value == null ? Engine.roots : value.children).Add(this);
                Engine.Refresh(gameObject);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform root { get { return parent == null ? this : parent.root; } }

        /// <summary>A world direction in this transform's own axes: turned by the inverse of rotation.</summary>
        public Vector3 InverseTransformDirection(Vector3 v)
        {
            float x = -rotation.x, y = -rotation.y, z = -rotation.z, w = rotation.w;
            float tx = 2 * (y * v.z - z * v.y), ty = 2 * (z * v.x - x * v.z), tz = 2 * (x * v.y - y * v.x);
            return new Vector3(v.x + w * tx + y * tz - z * ty, v.y + w * ty + z * tx - x * tz, v.z + w * tz + x * ty - y * tx);
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, notified, started;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken) Engine.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An unknown method name throws a NullReferenceException here; Unity instead logs that
            // the coroutine couldn't be started.
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine { }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>Scaled; each frame is 1/60 s of real time.</summary>
        public static float deltaTime { get; internal set; }
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        internal object scene;
    }

    /// <summary>
    /// The stand-in's player loop, driven by the start program: scenes registered by build index
    /// and name, frames of 1/60 s, the player's key and IMGUI presses, and the messages Unity sends.
    /// </summary>
    public static class Engine
    {
        public const float FrameSeconds = 1f / 60f;
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static List<string> guiNow = new List<string>();
        static bool building;
        static object pendingScene;
        static AsyncOperation pendingAsync;
        static double fixedTime;
        internal static double time;
        internal static int frame;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static string guiPressed;

        /// <summary>The IMGUI labels and buttons drawn in the last frame.</summary>
        public static List<string> GuiLabels = new List<string>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wakeAt;
            public int startFrame;
        }

        public static IEnumerable<GameObject> Roots { get { return roots.Select(t => t.gameObject).ToList(); } }

        public static void AddScene(int buildIndex, string name, Action build)
        {
            if (buildIndex >= 0) sceneNames[buildIndex] = name;
            builders[name] = build;
        }

        /// <summary>A fresh device: every object gone, time and settings back to their start.</summary>
        public static void Reset()
        {
            foreach (Transform root in roots.ToList()) DestroyNow(root.gameObject);
            routines.Clear();
            toDestroy.Clear();
            pendingScene = null;
            pendingAsync = null;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            time = fixedTime = 0;
            AudioListener.volume = 1f;
            SystemInfo.systemMemorySize = 4096;
        }

        /// <summary>Loads the scene named, or with that build index, at once.</summary>
        public static void Play(string scene)
        {
            Load(int.TryParse(scene, out int index) ? (object)index : scene);
        }

        internal static void RequestLoad(object scene) { pendingScene = scene; }

        internal static AsyncOperation RequestLoadAsync(object scene)
        {
            pendingAsync = new AsyncOperation { scene = scene };
            return pendingAsync;
        }

        static void Load(object scene)
        {
            string name = scene is int i ? sceneNames[i] : (string)scene;
            Console.WriteLine("scene " + name);
            foreach (Transform root in roots.Where(r => !r.gameObject.keep).ToList()) DestroyNow(root.gameObject);
            List<Transform> kept = roots.ToList();
            building = true;
            try { builders[name](); }
            finally { building = false; }
            foreach (Transform root in roots.Except(kept).ToList()) Refresh(root.gameObject);
            DestroyQueued();
        }

        static void DestroyQueued()
        {
            // A queued component takes its whole GameObject with it here, while Unity's Destroy on
            // a component removes only that component.
            foreach (Object o in toDestroy.ToList())
                DestroyNow(o is Component c ? c.gameObject : (GameObject)o);
            toDestroy.Clear();
        }

        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>The IMGUI button with this label (newlines written as spaces) is pressed.</summary>
        public static void PressGui(string label) { guiPressed = label; }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameSeconds); i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameSeconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (Behaviour b in Live())
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            while (Time.fixedDeltaTime > 0 && fixedTime + Time.fixedDeltaTime <= time)
            {
                fixedTime += Time.fixedDeltaTime;
                SendAll("FixedUpdate");
            }
            SendAll("Update");
            RunRoutines();
            SendAll("LateUpdate");
            guiNow = new List<string>();
            SendAll("OnGUI");
            GuiLabels = guiNow;
            keysDown.Clear();
            guiPressed = null;
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            DestroyQueued();
            if (pendingAsync != null)
            {
                pendingAsync.progress = 0.9f;
                if (pendingAsync.allowSceneActivation)
                {
                    pendingAsync.progress = 1f;
                    pendingScene = pendingAsync.scene;
                    pendingAsync = null;
                }
            }
            if (pendingScene != null)
            {
                object scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        static List<Behaviour> Live() { return behaviours.ToList(); }

        static bool Runs(Behaviour b) { return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy; }

        static void SendAll(string message)
        {
            foreach (Behaviour b in Live())
                if (b.started && Runs(b)) Send(b, message);
        }

        /// <summary>Calls the message on each behaviour of an active object, as physics would.</summary>
        public static void Send(GameObject target, string message, object argument)
        {
            foreach (Behaviour b in target.GetComponents<Behaviour>())
                if (target.activeInHierarchy) Send(b, message, argument);
        }

        internal static void Send(Behaviour b, string message, object argument = null)
        {
            Type type = b.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                m = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = m;
            }
            if (m == null) return;
            Invoke(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument }));
        }

        /// <summary>Runs script code as Unity does: an exception is logged and the loop goes on.</summary>
        public static void Invoke(Action call)
        {
            try { call(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine("exception: " + inner.GetType().Name + ": " + inner.Message + Environment.NewLine + inner.StackTrace);
            }
        }

        internal static void Refresh(GameObject go)
        {
            if (building || go.destroyed) return;
            bool on = go.activeInHierarchy;
            foreach (Behaviour b in go.GetComponents<Behaviour>())
            {
                if (on)
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    if (b.enabled && !b.notified && go.activeInHierarchy)
                    {
                        b.notified = true;
                        Send(b, "OnEnable");
                    }
                }
                else
                {
                    routines.RemoveAll(r => r.owner == b);
                }
                if (b.notified && (!on || !b.enabled))
                {
                    b.notified = false;
                    Send(b, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (Behaviour b in go.GetComponents<Behaviour>())
            {
                routines.RemoveAll(r => r.owner == b);
                if (b.notified)
                {
                    b.notified = false;
                    Send(b, "OnDisable");
                }
                // No OnDestroy message is sent here, while Unity calls OnDestroy on each awoken
                // behaviour of a destroyed object.
                behaviours.Remove(b);
            }
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            all.Remove(go);
            (go.transform.parent == null ? roots : go.transform.parent.children).Remove(go.transform);
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Console.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { owner = owner, body = body };
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        static bool Step(Routine r)
        {
            bool more = false;
            Invoke(() => more = r.body.MoveNext());
            if (!more) return false;
            r.startFrame = frame;
            // Anything other than WaitForSeconds, a yielded Coroutine included, resumes on the
            // next frame here; Unity waits for a yielded coroutine to finish.
            r.wakeAt = r.body.Current is WaitForSeconds w ? time + w.seconds - 1e-6 : 0;
            return true;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToList())
            {
                if (!routines.Contains(r) || r.startFrame >= frame || time < r.wakeAt) continue;
                routines.Remove(r);
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) continue;
                if (Step(r)) routines.Add(r);
            }
        }
    }
}
