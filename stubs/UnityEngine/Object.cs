// A plain stand-in of the Unity engine: objects, components, activity, messages, Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id = ++lastId;
        internal bool destroyed;
        public string name;

        public int GetInstanceID() => id;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only GameObjects are removed at the end of the frame here; a destroyed component stays
        /// and keeps running, unlike Unity, which destroys components too.
        /// </summary>
        public static void Destroy(Object obj) => Engine.toDestroy.Add(obj);

        /// <summary>
        /// Copies the object's tree with all components field by field; fields that point inside the tree
        /// point at the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Copy(source, map);
            copy.transform.SetParent(parent, false);
            if (worldPositionStays)
                copy.transform.position = source.transform.position;
            foreach (Object item in map.Values)
                for (Type t = item.GetType(); t != typeof(Component) && t != typeof(GameObject); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(item) is Object target && map.TryGetValue(target, out Object inCopy))
                            f.SetValue(item, inCopy);
            if (copy.activeInHierarchy)
                copy.Wake(true);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            copy.transform.localPosition = source.transform.localPosition;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.MemberwiseClone();
                k.id = ++lastId;
                k.gameObject = copy;
                if (k is MonoBehaviour b)
                    b.awoken = b.started = false;
                copy.components.Add(k);
                map[c] = k;
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy)
                b.Wake(true);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
                Wake(value);
        }

        // Sends Awake/OnEnable (or OnDisable) to the behaviours of this active subtree, listed before any runs.
        internal void Wake(bool on)
        {
            foreach (MonoBehaviour b in Behaviours().ToList())
                b.Wake(on);
        }

        internal IEnumerable<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>()
            .Concat(transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => c.gameObject.Behaviours()));

        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
    }

    /// <summary>
    /// A component's name is its own field here, null unless set, unlike Unity, where it is its
    /// GameObject's name.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public bool CompareTag(string tag) => gameObject.tag == tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : Component => GetComponent<T>() ?? transform.children
            .Where(c => c.gameObject.activeInHierarchy).Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public T GetComponentInParent<T>() where T : Component => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: setting it sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Wake(bool on)
        {
            if (on && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (enabled)
                Send(on ? "OnEnable" : "OnDisable");
        }

        // Messages are found by name, private ones included.
        internal void Send(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    /// <summary>Translation only: position is the parent's position plus localPosition.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => (parent == null ? Vector3.zero : parent.position) + localPosition;
            set => localPosition = value - (parent == null ? Vector3.zero : parent.position);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 keep = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
                position = keep;
        }
    }

    /// <summary>Not in Unity: what the host (the example or a test) calls to run the scene.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();

        internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy);

        /// <summary>Every active GameObject holding a component of type T, and that component.</summary>
        public static IEnumerable<T> FindActive<T>() => Active().SelectMany(g => g.components.OfType<T>());

        /// <summary>One frame: Start, FixedUpdate, Update, OnGUI, then the destroys asked for, then input edges cleared.</summary>
        public static void Frame()
        {
            Each(null);
            Each("FixedUpdate");
            Each("Update");
            Each("OnGUI");
            foreach (Object o in toDestroy.ToList())
                if (o is GameObject g && !g.destroyed)
                    Remove(g);
            toDestroy.Clear();
            Input.NextFrame();
        }

        /// <summary>Sends a message, such as OnApplicationPause, to every active and enabled behaviour.</summary>
        public static void Send(string message, params object[] args) => Each(message, args);

        /// <summary>Destroys the whole scene, as when the application ends.</summary>
        public static void Clear()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
                Remove(g);
            toDestroy.Clear();
        }

        static void Each(string message, params object[] args)
        {
            foreach (MonoBehaviour b in FindActive<MonoBehaviour>().ToList())
            {
                if (!b.isActiveAndEnabled)
                    continue;
                if (!b.started)
                {
                    b.started = true;
                    b.Send("Start");
                }
                if (message != null)
                    b.Send(message, args);
            }
        }

        static void Remove(GameObject g)
        {
            if (g.activeInHierarchy)
                g.Wake(false);
            g.transform.SetParent(null, false);
            Kill(g);
        }

        static void Kill(GameObject g)
        {
            foreach (Transform child in g.transform.children)
                Kill(child.gameObject);
            foreach (Component c in g.components)
            {
                if (c is MonoBehaviour b && b.awoken)
                    b.Send("OnDestroy");
                c.destroyed = true;
            }
            g.destroyed = true;
            objects.Remove(g);
        }
    }
}
