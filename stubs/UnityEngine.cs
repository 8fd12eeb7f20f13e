// A stand-in for the Unity engine, not Unity's code: an in-memory scene, no rendering or physics.
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
namespace UnityEngine;
public enum KeyCode { F12 }
public record struct Vector3(float x, float y, float z);
public record struct Quaternion(float x, float y, float z, float w);
public class Object
{
    // Every object made, by instance id; a destroyed one equals null.
    internal static List<Object> made = new();
    internal readonly int id;
    internal bool destroyed;
    public string name;
    public Object()
    {
        id = made.Count;
        made.Add(this);
    }
    public static void Destroy(Object obj)
    {
        // Takes effect at once, unlike Unity, which destroys objects at the end of the current
        // frame.
        obj.destroyed = true;
        if (obj is Component component) component.gameObject.components.Remove(component);
    }
    public static T[] FindObjectsOfType<T>() => made.Where(obj => obj != null).OfType<T>().ToArray();
    static bool Dead(Object obj) => obj is null || obj.destroyed || obj is Component component && component.gameObject.destroyed;
    public static bool operator ==(Object left, Object right) => Dead(left) && Dead(right) || ReferenceEquals(left, right);
    public static bool operator !=(Object left, Object right) => !(left == right);
}
public class GameObject : Object
{
    internal List<Component> components = new();
    public string tag;
    public Transform transform;
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this, name = name };
        components.Add(component);
        (component as MonoBehaviour)?.Call("Awake");
        return component;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    public static GameObject[] FindGameObjectsWithTag(string tag) => FindObjectsOfType<GameObject>().Where(obj => obj.tag == tag).ToArray();
}
public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}
public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = new(0, 0, 0, 1);
    /// <summary>
    /// A plain field: a child's position does not follow its parent, unlike Unity, where children
    /// move with their parent.
    /// </summary>
    public Transform parent;
    public void DetachChildren()
    {
        foreach (var child in FindObjectsOfType<Transform>().Where(child => child.parent == this)) child.parent = null;
    }
}
public class Rigidbody : Component
{
    public bool useGravity = true, isKinematic;
}
/// <summary>
/// Concrete here, so AddComponent&lt;Collider&gt; works; in Unity Collider is abstract and cannot
/// be added.
/// </summary>
public class Collider : Component { }
public class MeshRenderer : Component
{
    public bool enabled = true;
}
public class MonoBehaviour : Component
{
    public static void print(object message) => Console.WriteLine(message);
    // Awake, Start and Update are private, so they are called by name.
    internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}
public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
}
public static class Application
{
    /// <summary>
    /// A settable field, unlike Unity's read-only property.
    /// </summary>
    public static string persistentDataPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
    // One frame: the keys down in it, then Update on each live MonoBehaviour.
    public static void RunFrame(params KeyCode[] keys)
    {
        Input.keysDown = keys;
        foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            if (behaviour != null) behaviour.Call("Update");
    }
}
public static class Input
{
    internal static KeyCode[] keysDown = [];
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}
public static class Physics
{
    /// <summary>
    /// Tests only each collider's transform position against the sphere, unlike Unity, which tests
    /// the collider's shape.
    /// </summary>
    public static Collider[] OverlapSphere(Vector3 center, float radius) => Object.FindObjectsOfType<Collider>().Where(collider =>
        Square(collider.transform.position.x - center.x) + Square(collider.transform.position.y - center.y) + Square(collider.transform.position.z - center.z) <= Square(radius)).ToArray();
    static float Square(float value) => value * value;
}
public static class JsonUtility
{
    static readonly JsonSerializerOptions options = new() { IncludeFields = true, Converters = { new SceneObjectConverter() } };
    public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    // A scene object is kept as its instance id, read back while it lives.
    class SceneObjectConverter : JsonConverter<Object>
    {
        public override bool CanConvert(Type type) => typeof(Object).IsAssignableFrom(type);
        public override Object Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options)
        {
            int id = JsonDocument.ParseValue(ref reader).RootElement.GetProperty("instanceID").GetInt32();
            return id < Object.made.Count && Object.made[id] != null ? Object.made[id] : null;
        }
        public override void Write(Utf8JsonWriter writer, Object value, JsonSerializerOptions options) => writer.WriteRawValue($"{{\"instanceID\":{value.id}}}");
    }
}
