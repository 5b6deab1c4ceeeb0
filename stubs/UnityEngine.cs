// A plain stand-in for the Unity engine, which can't be had here: only the members that src/ calls, and the
// hooks that the start (example/Program.cs) drives it with. No physics, no drawing; a sound prints a line.
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    /// <summary>
    /// Unity's TouchPhase also has Stationary and Canceled, which this stub lacks.
    /// </summary>
    public enum TouchPhase { Began, Moved, Ended }
    /// <summary>
    /// Unity gives a new Rigidbody2D the Dynamic body type.
    /// </summary>
    public enum RigidbodyType2D { Kinematic, Dynamic } // new bodies are Kinematic
    public record struct Touch(Vector2 position, TouchPhase phase);
    public record struct Vector2(float x, float y) { public override string ToString() => $"({x}, {y})"; }

    /// <summary>
    /// A colour here is only a name, whereas Unity's Color is a struct of red, green, blue and
    /// alpha floats.
    /// </summary>
    public record Color(string name) { public static readonly Color red = new("red"), yellow = new("yellow"), white = new("white"); }

    public static class Mathf { public static float Abs(float f) => Math.Abs(f); }

    // Screen points are world units here.
    public class Camera { public static Camera main = new(); public Vector2 ScreenToWorldPoint(Vector2 point) => point; }

    public static class Input
    {
        internal static Touch[] touches = { };
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Physics2D
    {
        // The collider whose box, 1 by 1 and centred on its object's position, holds the point.
        public static Collider2D OverlapPoint(Vector2 point) => GameObject.all.Select(o => o.GetComponent<Collider2D>()).FirstOrDefault(c =>
            c != null && Mathf.Abs(point.x - c.transform.position.x) <= 0.5f && Mathf.Abs(point.y - c.transform.position.y) <= 0.5f);
    }

    public class Transform { public Vector2 position; }

    public class GameObject
    {
        internal static List<GameObject> all = new();
        internal List<Component> components = new();
        public string name, tag;
        public Transform transform = new();

        public GameObject(string name) { this.name = name; all.Add(this); }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => all.Find(o => o.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.FindAll(o => o.tag == tag).ToArray();
    }

    public class Component
    {
        public GameObject gameObject;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Collider2D : Component { }
    public class SpriteRenderer : Component { public Color color = Color.white; public int sortingOrder; }
    public class Rigidbody2D : Component { public RigidbodyType2D bodyType; }
    public class AudioClip { public string name; }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => PlayOneShot(clip);
        public void PlayOneShot(AudioClip sound) => Console.WriteLine("sound: " + sound.name);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        /// <summary>
        /// The object is removed at once, whereas Unity delays destruction until after the current
        /// frame's Update loop.
        /// </summary>
        public static void Destroy(GameObject gameObject) => GameObject.all.Remove(gameObject);
        public static void DontDestroyOnLoad(GameObject gameObject) => SceneManager.kept.Add(gameObject);
        public void Invoke(string method, float delay) => SceneManager.invokes.Add((SceneManager.time + (decimal)delay, this, method));

        // The scripts' Awake, Start, Update and invoked methods are private.
        internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new(); // hook: each level's name and what builds it
        internal static List<GameObject> kept = new();
        internal static List<(decimal time, MonoBehaviour owner, string method)> invokes = new();
        internal static decimal time;
        static string active, next;

        public static Scene GetActiveScene() => new(active);
        public static void LoadScene(string name) => next = name;

        // Hook: one frame of the given length with these touches; a scene asked for loads at its end.
        public static void Frame(float length, params Touch[] touches)
        {
            Input.touches = touches;
            foreach (var behaviour in Behaviours(GameObject.all).Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            Behaviours(GameObject.all).ForEach(b => b.Call("Update"));
            foreach (var due in invokes.Where(i => i.time <= time).ToList())
            {
                invokes.Remove(due);
                due.owner.Call(due.method);
            }
            time += (decimal)length;
            if (next == null) return;
            GameObject.all.RemoveAll(o => !kept.Contains(o));
            invokes.RemoveAll(i => !kept.Contains(i.owner.gameObject));
            int old = GameObject.all.Count;
            (active, next) = (next, null);
            scenes[active]();
            Behaviours(GameObject.all.Skip(old)).ForEach(b => b.Call("Awake"));
        }

        static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects) => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
    }
}
