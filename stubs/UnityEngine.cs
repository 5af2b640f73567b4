// Stand-in for the Unity engine, so that the scripts can run: only the API they call, and a frame
// loop (Engine) that the host side (the example, the tests) drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }
public enum KeyCode { A, D, LeftArrow, RightArrow }

public record struct Vector3(float x, float y, float z);
public record struct Vector2(float x, float y)
{
    public static Vector2 zero => new(0, 0);
    public static Vector2 left => new(-1, 0);
    public static Vector2 right => new(1, 0);
    /// <summary>
    /// A zero vector gives NaN components here, while Unity's normalized returns the zero vector.
    /// </summary>
    public Vector2 normalized => this * (1 / MathF.Sqrt(x * x + y * y));
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public override string ToString() => $"({x:0.00}, {y:0.00})";
}
public struct Quaternion { public static Quaternion identity; }

public static class Random { public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min); }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public static class Input { public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key); }

public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.tag);
        copy.transform.position = position;
        foreach (var component in original.components.Skip(1))
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        return copy;
    }

    static GameObject Owner(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;
    /// <summary>
    /// Marks the whole owner object destroyed at once, even when given a component; Unity removes
    /// only that component, and only at the end of the frame.
    /// </summary>
    public static void Destroy(Object obj) => Owner(obj).destroyed = true;
    public static void DontDestroyOnLoad(Object target) => Owner(target).kept = true;
    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() =>
        Engine.objects.Where(o => !o.destroyed).SelectMany(o => o.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    public string tag;
    public readonly Transform transform;
    internal readonly List<Component> components = new();
    internal bool destroyed, kept;

    public GameObject(string tag = "Untagged", bool inScene = true)
    {
        this.tag = tag;
        transform = AddComponent<Transform>();
        if (inScene) Engine.objects.Add(this);
    }

    public bool CompareTag(string tag) => this.tag == tag;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Transform parent;
}

public class Canvas : Component { }
public record Collision2D(GameObject gameObject);

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float mass = 1;
    public void AddForce(Vector2 force) => velocity += force * (Engine.Step / mass);
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void Invoke(string methodName, float time) =>
        Engine.invokes.Add((this, methodName, Engine.frame + (int)MathF.Round(time / Engine.Step)));
}

public static class Engine
{
    public const float Step = 0.02f;
    public static readonly Dictionary<string, Action> Scenes = new();
    public static readonly HashSet<KeyCode> Keys = new();
    public static string Scene;
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<(MonoBehaviour behaviour, string method, int due)> invokes = new();
    internal static string pending;
    internal static int frame;

    // Starts afresh: kept objects and invokes go too.
    public static void Play(string scene)
    {
        objects.ForEach(o => o.destroyed = true);
        invokes.Clear();
        Load(scene);
    }

    public static void Run(float seconds)
    {
        for (var i = MathF.Round(seconds / Step); i > 0; i--) Frame();
    }

    /// <summary>
    /// Collisions arise only from this call and reach every component of both objects at once, not
    /// from a physics step as in Unity.
    /// </summary>
    public static void Contact(GameObject a, GameObject b)
    {
        foreach (var (self, other) in new[] { (a, b), (b, a) })
            foreach (var component in self.components) Send(component, "OnCollisionEnter2D", new Collision2D(other));
    }

    static void Frame()
    {
        var fresh = Behaviours().Where(b => !b.started).ToList();
        fresh.ForEach(b => Send(b, "Awake"));
        fresh.ForEach(b => { b.started = true; Send(b, "Start"); });
        foreach (var b in Behaviours()) Send(b, "FixedUpdate");
        // Only velocity moves bodies here, with no gravity or collision response, whereas Unity's
        // Rigidbody2D falls under gravity by default.
        foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            body.transform.position += body.velocity * Step;
        foreach (var b in Behaviours()) Send(b, "Update");
        frame++;
        var due = invokes.FindAll(i => i.due <= frame);
        invokes.RemoveAll(due.Contains);
        foreach (var (behaviour, method, _) in due) Send(behaviour, method);
        objects.RemoveAll(o => o.destroyed);
        if (pending != null) Load(pending);
    }

    static void Load(string scene)
    {
        pending = null;
        objects.ForEach(o => o.destroyed |= !o.kept);
        objects.RemoveAll(o => o.destroyed);
        Scene = scene;
        Scenes[scene]();
    }

    static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

    static void Send(Component component, string message, params object[] args)
    {
        if (!component.gameObject.destroyed)
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, args);
    }
}
