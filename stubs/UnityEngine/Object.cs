// Stand-in for the Unity engine: Object, GameObject, Component, MonoBehaviour and Transform.
// A destroyed object equals null, as in Unity; nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Alive { get { return !destroyed; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && o.Alive; }
        public static bool operator ==(Object a, Object b) { return (!a || !b) ? !a && !b : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Destroy and DontDestroyOnLoad both cast their argument to GameObject in this stub, so a
        /// component throws InvalidCastException, unlike Unity, which destroys only that component
        /// or keeps the component's object across loads.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy((GameObject)obj, t); }
        public static void DontDestroyOnLoad(Object target) { ((GameObject)target).dontDestroy = true; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Component { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, inScene = true, dontDestroy;
        internal readonly List<Component> components = new List<Component>();

        readonly Transform ownTransform;

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { CheckAlive(); return ownTransform; } }

        // As in Unity, a destroyed object's members are not to be reached.
        void CheckAlive()
        {
            if (destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            if (value && inScene && !Engine.building && activeInHierarchy) Engine.Awake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            CheckAlive();
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            if (!name.Contains("/")) return Engine.Live().FirstOrDefault(g => g.name == name);
            string[] path = name.TrimStart('/').Split('/');
            GameObject found = Engine.Live().FirstOrDefault(g => !g.transform.parent && g.name == path[0]);
            for (int i = 1; i < path.Length && found; i++)
            {
                Transform child = found.transform.Find(path[i]);
                found = child && child.gameObject.activeInHierarchy ? child.gameObject : null;
            }
            return found;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.tag == tag).ToArray(); }
    }

    public class MissingReferenceException : System.Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        internal override bool Alive { get { return gameObject; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() where T : Component
        {
            Component found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null && child.gameObject.activeInHierarchy) found = child.GetComponentInChildren<T>();
            return (T)found;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
        public static void print(object message) { System.Console.WriteLine(message); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        /// <summary>
        /// A null newParent throws in this stub, unlike Unity, where null moves the transform to
        /// the root. worldPositionStays keeps only position and rotation here, while Unity also
        /// changes the local scale to keep the world scale.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 oldPosition = position;
            Quaternion oldRotation = rotation;
            if (parent) parent.children.Remove(this);
            parent = newParent;
            newParent.children.Add(this);
            if (worldPositionStays)
            {
                position = oldPosition;
                rotation = oldRotation;
            }
        }

        public Vector3 position
        {
            get { return parent ? parent.Point(localPosition) : localPosition; }
            set { localPosition = parent ? parent.InversePoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parent ? parent.rotation * localRotation : localRotation; }
            set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
        }

        internal Vector3 lossyScale { get { return parent ? Vector3.Scale(parent.lossyScale, localScale) : localScale; } }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        public void Translate(Vector3 translation) { position += rotation * translation; }
        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
        /// <summary>
        /// Matches only a direct child's exact name in this stub, unlike Unity, whose
        /// Transform.Find also follows a path such as "a/b" down through descendants.
        /// </summary>
        public Transform Find(string childName) { return children.FirstOrDefault(c => c.gameObject.name == childName); }

        Vector3 Point(Vector3 local)
        {
            Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, local);
            return parent ? parent.Point(p) : p;
        }

        Vector3 InversePoint(Vector3 world)
        {
            Vector3 p = Quaternion.Inverse(localRotation) * ((parent ? parent.InversePoint(world) : world) - localPosition);
            return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
        }
    }
}
