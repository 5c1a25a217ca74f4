// Stand-in for the Unity engine (not rebuilt): objects, components and a frame loop; nothing drawn.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies the GameObject, its tag and each component, and returns the copy's match.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
        {
            GameObject source = original.gameObject;
            // The copy is always active and keeps the plain name, while Unity gives a clone the
            // original's active state and appends (Clone) to its name.
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            foreach (Component component in source.components.Skip(1))
                copy.Add((Component)component.MemberwiseClone());
            copy.transform.position = position;
            return (T)copy.components[source.components.IndexOf(original)];
        }

        public static void Destroy(GameObject obj)
        {
            // Takes effect at once, calls no OnDestroy and leaves children in place, whereas Unity
            // destroys at the end of the frame along with the children.
            obj.destroyed = true;
            GameObject.all.Remove(obj);
            obj.transform.parent = null;
        }

        public static T[] FindObjectsOfType<T>() =>
            GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// Sets the flag only; Unity would also call OnEnable or OnDisable on a change.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => Add(new T());

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (activeSelf)
            {
                component.Call("Awake");
                component.Call("OnEnable");
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
                component.Call(methodName, value);
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => g.activeSelf && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>Calls a method by name, private ones too, as Unity's messages do.</summary>
        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 localPosition;

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // Adds the parent's position only; Unity also applies the parent's rotation and scale.
            get => localPosition + (parentTransform?.position ?? Vector3.zero);
            set => localPosition = value - (parentTransform?.position ?? Vector3.zero);
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;

        /// <summary>For the host: one frame; Start once before a script's first Update, then the tweens.</summary>
        public static void Frame(float seconds)
        {
            deltaTime = seconds * timeScale;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
                behaviour.Call("Update");
            DOTween.Tick(deltaTime);
        }
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Plays nothing here, unlike Unity, which starts emitting particles.
        /// </summary>
        public void Play() { }
    }

    public class AudioClip : Object { }

    public class Collider2D : Component { }

    public class Collision2D
    {
        public GameObject gameObject;
    }
}
