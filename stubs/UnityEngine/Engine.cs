// Stand-in for the Unity engine: the player loop. It runs frames of 0.02 s of game time (Awake, Start,
// FixedUpdate, physics, Update, coroutines, destroys, scene loads), holds the scene's objects, loads the
// scenes that the start program registers, and takes the keys that it feeds in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 0.02f;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene { get; private set; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static string pendingScene;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float until;
            public int frame;
        }

        static readonly List<(GameObject target, float time)> destroys = new List<(GameObject, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly HashSet<string> logged = new HashSet<string>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        // Clears everything, the objects kept by DontDestroyOnLoad too, and loads the scene at once.
        public static void Start(string scene)
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            destroys.Clear();
            routines.Clear();
            Input.held.Clear();
            Input.last.Clear();
            Time.timeScale = 1;
            Load(scene);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Step); i++) Frame();
        }

        public static void Hold(string key) { Input.held.Add(key); }
        public static void Release(string key) { Input.held.Remove(key); }

        // Takes a scene builder's object and its children out of the scene: no calls reach them, no search finds them.
        public static void Prefab(GameObject prefab)
        {
            foreach (GameObject g in Tree(prefab))
            {
                g.inScene = false;
                objects.Remove(g);
            }
        }

        public static void Frame()
        {
            frame++;
            // deltaTime is always 0.02 s times timeScale here, whereas in Unity it is the real
            // time the last frame took.
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = new HashSet<string>(Input.held.Except(Input.last));
            Input.up = new HashSet<string>(Input.last.Except(Input.held));
            Input.last = new HashSet<string>(Input.held);

            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            if (Time.timeScale > 0)
            {
                // There is one FixedUpdate per frame here; Unity runs as many as the elapsed time
                // needs, possibly none or several.
                Each("FixedUpdate");
                Physics();
            }
            Each("Update");
            foreach (Routine r in routines.ToList())
            {
                if (!Live(r.owner)) routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.until) Resume(r);
            }

            DestroyDue();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
                DestroyDue();
            }
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy); }

        static List<MonoBehaviour> Behaviours() { return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

        static bool Live(MonoBehaviour b) { return b && b.gameObject.activeInHierarchy; }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Live(b)) Send(b, method);
        }

        static void Send(MonoBehaviour b, string method, params object[] args)
        {
            MethodInfo m;
            if (!methods.TryGetValue((b.GetType(), method), out m))
                methods[(b.GetType(), method)] = m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Log(b.GetType().Name + "." + method, e.InnerException); }
        }

        // Prints a script's exception as the engine's log does, once for each place and message.
        internal static void Log(string place, Exception e)
        {
            string line = place + ": " + e.Message;
            // Each distinct place and message prints only once here; Unity logs an exception every
            // time it is thrown.
            if (logged.Add(line)) Console.Error.WriteLine(line);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps, frame = frame };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            try
            {
                if (r.steps.MoveNext())
                {
                    WaitForSeconds wait = r.steps.Current as WaitForSeconds;
                    r.until = wait != null ? Time.time + wait.seconds : 0;
                    return;
                }
            }
            catch (Exception e) { Log(r.owner.GetType().Name + ".coroutine", e); }
            routines.Remove(r);
        }

        internal static void Awake(GameObject root)
        {
            foreach (GameObject g in Tree(root))
                if (g.activeInHierarchy)
                    foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                        if (!b.awoken)
                        {
                            b.awoken = true;
                            Send(b, "Awake");
                        }
        }

        static List<GameObject> Tree(GameObject root)
        {
            List<GameObject> all = new List<GameObject> { root };
            foreach (Transform child in root.transform.children) all.AddRange(Tree(child.gameObject));
            return all;
        }

        internal static void Destroy(GameObject target, float delay) { destroys.Add((target, Time.time + delay)); }

        static void DestroyDue()
        {
            foreach (var due in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(due);
                Kill(due.target);
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy reaches the scripts here, unlike Unity, which sends both when
        /// it destroys an object.
        /// </summary>
        static void Kill(GameObject target)
        {
            if (target.destroyed) return;
            if (target.transform.parent) target.transform.parent.children.Remove(target.transform);
            foreach (GameObject g in Tree(target))
            {
                g.destroyed = true;
                objects.Remove(g);
            }
        }

        static void Load(string scene)
        {
            foreach (GameObject g in objects.Where(o => !o.transform.parent && !o.dontDestroy).ToList()) Kill(g);
            touching.Clear();
            Scene = scene;
            Console.WriteLine("scene loads: " + scene);
            int first = objects.Count;
            building = true;
            Scenes[scene]();
            building = false;
            foreach (GameObject g in objects.Skip(first).ToList()) Awake(g);
        }

        internal static T Clone<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, copies);
            foreach (var pair in copies.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, copies);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Awake(copy);
            return (T)copies[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                copies[c] = n;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copies).transform.SetParent(copy.transform, false);
            return copy;
        }

        // Copies every field of a component; one that points into the original's hierarchy points into the copy.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(from);
                    Object copied;
                    // Private and unserialized fields are copied too, whereas Unity's Instantiate
                    // copies only serialized fields.
                    f.SetValue(to, value is Object && copies.TryGetValue((Object)value, out copied) ? copied : value);
                }
        }

        // Moves bodies and agents, then sends the trigger messages of the boxes that overlap.
        static void Physics()
        {
            List<GameObject> live = Live().ToList();
            foreach (GameObject g in live)
            {
                Rigidbody body = g.GetComponent<Rigidbody>();
                if (body) g.transform.position += body.velocity * Time.deltaTime;
                NavMeshAgent agent = g.GetComponent<NavMeshAgent>();
                if (agent) agent.Move(Time.deltaTime);
            }
            // An object joins the triggers once its scripts have started.
            List<Collider> colliders = live.Where(g => g.components.OfType<MonoBehaviour>().All(b => b.started))
                .Select(g => g.GetComponent<Collider>()).Where(c => c != null).ToList();
            List<Vector3> centres = colliders.Select(c => c.transform.position).ToList();
            List<Vector3> sizes = colliders.Select(c => c.transform.lossyScale).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            // Every overlapping pair gets trigger messages here, with no Rigidbody or trigger flag
            // needed; Unity needs a Rigidbody on at least one of the two and a trigger on at least
            // one.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(centres[i], sizes[i], centres[j], sizes[j]))
                    {
                        var pair = (colliders[i], colliders[j]);
                        now.Add(pair);
                        if (!touching.Contains(pair)) Message(pair, "OnTriggerEnter");
                        Message(pair, "OnTriggerStay");
                    }
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2 && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                    Message(pair, "OnTriggerExit");
            touching = now;
        }

        static bool Overlap(Vector3 a, Vector3 sizeA, Vector3 b, Vector3 sizeB)
        {
            return Math.Abs(a.x - b.x) * 2 < Math.Abs(sizeA.x) + Math.Abs(sizeB.x)
                && Math.Abs(a.y - b.y) * 2 < Math.Abs(sizeA.y) + Math.Abs(sizeB.y)
                && Math.Abs(a.z - b.z) * 2 < Math.Abs(sizeA.z) + Math.Abs(sizeB.z);
        }

        static void Message((Collider, Collider) pair, string method)
        {
            foreach (MonoBehaviour b in pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (Live(b)) Send(b, method, pair.Item2);
            foreach (MonoBehaviour b in pair.Item2.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (Live(b)) Send(b, method, pair.Item1);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// fixedDeltaTime is fixed at the frame step and read-only here; Unity lets scripts set it.
        /// </summary>
        public static float fixedDeltaTime { get { return Engine.Step; } }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>();
        internal static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();

        /// <summary>
        /// Any string counts as a key here; Unity throws for a key name it does not know.
        /// </summary>
        public static bool GetKey(string name) { return held.Contains(name); }
        public static bool GetKeyDown(string name) { return down.Contains(name); }
        public static bool GetKeyUp(string name) { return up.Contains(name); }
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.pendingScene = name; }
        /// <summary>
        /// The address is printed here, whereas Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("link opened: " + url); }
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static float fogDensity;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here; Unity adds the required component along with the script.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }
}
