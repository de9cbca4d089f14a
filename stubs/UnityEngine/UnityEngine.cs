// A plain stand-in for the Unity engine: the members the game and its start call, a frame loop and box physics.
using System.Reflection;
using NumericsQuaternion = System.Numerics.Quaternion;

namespace UnityEngine;

public class Object
{
    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

    public static T[] FindObjectsOfType<T>() where T : Object =>
        Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();

    /// <summary>
    /// Removal is immediate here, while Unity defers destruction to the end of the frame; the cast
    /// also makes a component argument throw, where Unity would destroy just that component.
    /// </summary>
    public static void Destroy(Object target) => Engine.objects.Remove((GameObject)target);

    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform = new();
    public bool activeSelf = true;
    internal bool kept;
    internal List<Component> components = new();

    public GameObject() => Engine.objects.Add(this);
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        // Awake runs here even when the object is inactive; Unity holds it until the object is
        // first activated.
        Engine.Send(new[] { component }, "Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public void Invoke(string methodName, float time) =>
        Engine.invokes.Add((this, methodName, Engine.frameCount + (int)MathF.Round(time / Time.deltaTime)));
}

public class Transform
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 zero => default;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static float Distance(Vector3 a, Vector3 b) =>
        System.Numerics.Vector3.Distance(new(a.x, a.y, a.z), new(b.x, b.y, b.z));

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    NumericsQuaternion value;

    public static Quaternion identity => new() { value = NumericsQuaternion.Identity };
    public static Quaternion operator *(Quaternion a, Quaternion b) => new() { value = a.value * b.value };

    // Yaw, pitch and roll turn about z first, then x, then y, as Unity does.
    public static Quaternion Euler(Vector3 euler) => new()
    {
        value = NumericsQuaternion.CreateFromYawPitchRoll(euler.y * MathF.PI / 180, euler.x * MathF.PI / 180, euler.z * MathF.PI / 180)
    };

    public override string ToString() => $"({value.X:F5}, {value.Y:F5}, {value.Z:F5}, {value.W:F5})";
}

public enum ForceMode { VelocityChange }

public class Rigidbody : Component
{
    Vector3 velocity;
    public Vector3 position => transform.position;
    public Quaternion rotation => transform.rotation;
    HashSet<Collider> touching = new();

    public void AddForce(float x, float y, float z, ForceMode mode) => velocity += new Vector3(x, y, z);
    public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;

    internal void Step()
    {
        velocity += new Vector3(0, -9.81f * Time.deltaTime, 0);
        transform.position += velocity * Time.deltaTime;
        var own = GetComponent<Collider>();
        foreach (var other in FindObjectsOfType<Collider>().Where(other => other != own))
        {
            if (!own.Overlaps(other)) { touching.Remove(other); continue; }
            // Contact messages go once per overlap, not each step.
            if (touching.Add(other))
            {
                if (other.isTrigger) Engine.Send(other.gameObject.components, "OnTriggerEnter", own);
                else Engine.Send(gameObject.components, "OnCollisionEnter", new Collision(other));
            }
            float top = other.transform.position.y + other.size.y / 2;
            if (!other.isTrigger && top < transform.position.y)
            {
                transform.position.y = top + own.size.y / 2;
                velocity.y = 0;
            }
        }
    }
}

// An axis-aligned box centred on its transform.
public class Collider : Component
{
    public Vector3 size = new(1, 1, 1);
    public bool isTrigger;

    internal bool Overlaps(Collider other)
    {
        Vector3 a = transform.position, b = other.transform.position;
        return MathF.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && MathF.Abs(a.y - b.y) < (size.y + other.size.y) / 2
            && MathF.Abs(a.z - b.z) < (size.z + other.size.z) / 2;
    }
}

public record Collision(Collider collider);

public enum KeyCode { LeftShift }

public static class Input
{
    // Set by the host for the frames it runs.
    public static HashSet<string> keysHeld = new();
    public static Dictionary<string, float> axes = new();
    public static bool GetKey(string name) => keysHeld.Contains(name);
    public static bool GetKey(KeyCode key) => GetKey(key.ToString());
    /// <summary>
    /// An axis that was never set reads as zero here, where Unity throws for an axis name missing
    /// from its input settings.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Time
{
    /// <summary>
    /// A fixed value here; Unity's frame deltaTime varies with the frame rate.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public static class Application
{
    public static bool hasQuit;
    /// <summary>
    /// Only sets the flag that the host loop reads; Unity's call closes a built player.
    /// </summary>
    public static void Quit() => hasQuit = true;
}

public static class Engine
{
    internal static List<GameObject> objects = new();
    internal static List<(MonoBehaviour behaviour, string methodName, int dueFrame)> invokes = new();
    internal static int frameCount;
    static HashSet<MonoBehaviour> started = new();

    // One frame in Unity's order, with one physics step a frame.
    public static void Frame()
    {
        frameCount++;
        Send(Object.FindObjectsOfType<MonoBehaviour>().Where(started.Add).ToArray(), "Start");
        Send(Object.FindObjectsOfType<MonoBehaviour>(), "FixedUpdate");
        foreach (var body in Object.FindObjectsOfType<Rigidbody>()) body.Step();
        Send(Object.FindObjectsOfType<MonoBehaviour>(), "Update");
        // An earlier call may load a scene and drop this one.
        foreach (var call in invokes.Where(call => call.dueFrame <= frameCount).ToList())
            if (invokes.Remove(call)) Send(new[] { call.behaviour }, call.methodName);
    }

    // Messages go by name to private methods too, as Unity sends them.
    internal static void Send(IEnumerable<Component> targets, string methodName, params object[] arguments)
    {
        foreach (var behaviour in targets.OfType<MonoBehaviour>())
            behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, arguments);
    }
}
