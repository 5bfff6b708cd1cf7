// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems): only the members that
// the scripts and the start call. Nothing is drawn; objects, messages, coroutines and frames run as the scripts expect.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StbImageSharp;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        static List<Object> toDestroy = new List<Object>();

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (Dead(a) && Dead(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;

        public static void Destroy(Object o) => toDestroy.Add(o);
        /// <summary>
        /// Does nothing here; Unity keeps the object alive across scene loads, and there are no
        /// scene loads in this stub.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var clone = original.Copy(map);
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var copy)) f.SetValue(c, copy);
            clone.transform.SetParent(parent);
            clone.transform.position = position;
            // The rotation is set as local rather than world rotation as in Unity, and the clone
            // keeps the original's name without Unity's "(Clone)" suffix.
            clone.transform.localRotation = rotation;
            clone.Refresh();
            return clone;
        }

        internal static void DestroyNow()
        {
            var list = toDestroy;
            toDestroy = new List<Object>();
            foreach (var o in list.Where(o => !o.destroyed))
            {
                if (o is GameObject g)
                    g.Kill();
                else if (o is Component c)
                {
                    c.destroyed = true;
                    (c as MonoBehaviour)?.Set(false);
                    c.gameObject.components.Remove(c);
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            all.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            (c as MonoBehaviour)?.Set(activeInHierarchy);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal void Refresh()
        {
            foreach (var m in components.OfType<MonoBehaviour>().ToArray())
                m.Set(activeInHierarchy);
            foreach (var t in transform.children.ToArray())
                t.gameObject.Refresh();
        }

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var g = new GameObject(name) { activeSelf = activeSelf };
            map[this] = g;
            map[transform] = g.transform;
            foreach (var c in components)
                g.components.Add((Component)(map[c] = c.Copy(g)));
            foreach (var t in transform.children)
                t.gameObject.Copy(map).transform.SetParent(g.transform);
            return g;
        }

        internal void Kill()
        {
            SetActive(false);
            transform.SetParent(null);
            Mark();
        }

        void Mark()
        {
            destroyed = transform.destroyed = true;
            all.Remove(this);
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(t => t.gameObject.Mark());
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy(GameObject to)
        {
            // A shallow copy: lists and other reference fields that are not remapped objects stay
            // shared with the original, whereas Unity's Instantiate gives the clone its own copies
            // of serialized fields.
            var c = (Component)MemberwiseClone();
            c.gameObject = to;
            if (c is MonoBehaviour m)
                m.awoken = m.on = m.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// World position is only the sum of local positions up the parents; unlike Unity, no
        /// rotation or scale is applied.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// Keeps localPosition, so the world position changes with the new parent; Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(index, this);
        }

        public void SetAsFirstSibling() => SetSiblingIndex(0);
    }

    public class MonoBehaviour : Component
    {
        internal static List<(MonoBehaviour, IEnumerator)> waiting = new List<(MonoBehaviour, IEnumerator)>();
        internal bool awoken, on, started;

        public void StartCoroutine(IEnumerator routine)
        {
            // The yielded value is never read: every routine resumes once per frame, whereas Unity
            // honours yield instructions such as WaitForSeconds.
            if (routine.MoveNext())
                waiting.Add((this, routine));
        }

        internal void Set(bool active)
        {
            active &= !destroyed;
            if (active && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (active != on)
            {
                on = active;
                Send(active ? "OnEnable" : "OnDisable");
            }
        }

        internal void Send(string message) => Logged(() =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null));

        internal static bool Logged(Func<object> call)
        {
            try { return call() is true; }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message); return false; }
        }
    }

    // The player loop, run by the host after each command.
    public static class PlayerLoop
    {
        public static void RunFrame()
        {
            var due = MonoBehaviour.waiting;
            MonoBehaviour.waiting = new List<(MonoBehaviour, IEnumerator)>();
            Object.DestroyNow();
            foreach (var m in Enabled().Where(m => !m.started))
            {
                m.started = true;
                m.Send("Start");
            }
            foreach (var m in Enabled().Where(m => m.started))
                m.Send("Update");
            foreach (var (m, routine) in due)
                if (m != null && MonoBehaviour.Logged(() => routine.MoveNext()))
                    MonoBehaviour.waiting.Add((m, routine));
            Object.DestroyNow();
            Input.mouseScrollDelta = Vector2.zero;
            Input.held.Clear();
            Input.pressed.Clear();
        }

        static MonoBehaviour[] Enabled() =>
            GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.on).ToArray();
    }

    public enum KeyCode { R, LeftControl }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;
        public static List<KeyCode> held = new List<KeyCode>(), pressed = new List<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public bool LoadImage(byte[] data)
        {
            try
            {
                var image = ImageResult.FromMemory(data);
                width = image.Width;
                height = image.Height;
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        /// <summary>
        /// The pivot is ignored here, while Unity stores it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Application
    {
        public static bool quit;
        public static void Quit() => quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class Scrollbar : Component
    {
        float current;
        public Action<float> onValueChanged;

        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                current = value;
                onValueChanged?.Invoke(value);
            }
        }
    }

    public class LayoutElement : Component
    {
        public bool ignoreLayout;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
