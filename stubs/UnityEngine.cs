// A stand-in for the Unity engine, which is not rebuilt: only what the scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.Reflection.BindingFlags;

namespace UnityEngine;

public class Object
{
    // The loaded scene: a new GameObject enters it.
    public static readonly List<GameObject> objects = new();

    /// <summary>
    /// Components of inactive objects are found too in this stub, while Unity's FindObjectsOfType
    /// skips inactive objects by default.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object => objects.SelectMany(g => g.components).OfType<T>().ToArray();
    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    /// <summary>
    /// Only a GameObject may be passed here, and a component throws an invalid cast, while Unity
    /// also accepts a component and keeps its GameObject.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The rotation is ignored in this stub, while Unity gives the copy that rotation.
        var copy = Instantiate(original, null);
        copy.transform.position = position;
        return copy;
    }

    // Fields that pointed into the original point into the copy.
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var map = new Dictionary<object, object>();
        var copy = Copy(original, parent, map);
        foreach (var c in map.Values.OfType<Component>())
            for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Instance | Public | NonPublic | DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v != null && map.TryGetValue(v, out var own)) f.SetValue(c, own);
                    else if (v is ICollection && !(v is Array)) f.SetValue(c, Activator.CreateInstance(v.GetType(), v));
                }
        foreach (var c in map.Values.OfType<MonoBehaviour>()) c.Send("Awake");
        return copy;
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
    {
        var copy = new GameObject { tag = original.tag, activeSelf = original.activeSelf };
        map[original] = copy;
        map[original.transform] = copy.transform;
        copy.transform.SetParent(parent);
        copy.transform.localPosition = original.transform.localPosition;
        foreach (var c in original.components.Skip(1)) copy.components.Add((Component)(map[c] = c.MemberwiseClone()));
        foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform, map);
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool kept;
    public string tag = "Untagged";
    public bool activeSelf = true;
    public readonly Transform transform;

    public GameObject()
    {
        transform = AddComponent<Transform>();
        objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T GetComponentInChildren<T>() where T : class => !activeSelf ? null
        : GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// A method that no component has is skipped silently here, while Unity by default logs an
    /// error for a message with no receiver.
    /// </summary>
    public void SendMessage(string methodName, object value)
    {
        foreach (var c in components.OfType<MonoBehaviour>().ToList()) c.Send(methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();
}

public class Transform : Component
{
    internal readonly List<Transform> children = new();
    internal Vector3 localPosition;
    public Transform parent { get; private set; }

    public void SetParent(Transform p)
    {
        parent?.children.Remove(this);
        (parent = p)?.children.Add(this);
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    internal bool started;

    internal void Send(string name, object value = null)
    {
        var m = GetType().GetMethod(name, Instance | Public | NonPublic);
        m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
    }
}

// A frame: pending Starts (also of what they spawn), Updates, then bodies move.
public static class PlayerLoop
{
    static List<Component> Live() => Object.objects.Where(g => g.activeSelf).SelectMany(g => g.components).ToList();

    public static void RunFrame()
    {
        List<MonoBehaviour> pending;
        while ((pending = Live().OfType<MonoBehaviour>().Where(b => b.enabled && !b.started).ToList()).Count > 0)
            foreach (var b in pending)
            {
                b.started = true;
                b.Send("Start");
            }
        var live = Live();
        foreach (var b in live.OfType<MonoBehaviour>().Where(b => b.enabled && b.started)) b.Send("Update");
        foreach (var body in live.OfType<Rigidbody2D>())
            body.transform.position = body.transform.position + body.velocity * Rigidbody2D.step;
        Input.down.Clear();
    }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = (target - current).magnitude;
        return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
    }

    public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Quaternion { public static Quaternion identity; }

public struct Color { public float r, g, b; }

public static class Mathf { public static float Abs(float f) => Math.Abs(f); }

public static class Random { public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive); }

public enum KeyCode { Joystick1Button4, Joystick1Button5, Joystick2Button4, Joystick2Button5, Joystick3Button4, Joystick3Button5 }

// Set by the start: a key is down for one frame.
public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<KeyCode> down = new();
    /// <summary>
    /// An axis that was never set reads 0 here, while Unity throws for an axis not set up in its
    /// input manager.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

public class Camera : Behaviour
{
    public float orthographicSize = 5;
    /// <summary>
    /// This returns the first camera found, whatever its tag or state, while Unity's Camera.main
    /// looks for an enabled camera tagged MainCamera.
    /// </summary>
    public static Camera main => Object.FindObjectOfType<Camera>();

    // Orthographic, onto an 800 x 600 screen.
    public Vector3 WorldToScreenPoint(Vector3 position)
    {
        var offset = (position - transform.position) * (300 / orthographicSize);
        return new Vector3(400 + offset.x, 300 + offset.y, position.z - transform.position.z);
    }
}

public class Canvas : Behaviour { }

public class Animator : Behaviour
{
    readonly Dictionary<string, float> parameters = new();
    public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
    public void SetFloat(string name, float value) => parameters[name] = value;
    public bool GetBool(string name) => GetFloat(name) == 1;
    public float GetFloat(string name) => parameters.GetValueOrDefault(name);
}

public class Sprite : Object { }

public class SpriteRenderer : Component { public Sprite sprite; }

public class Rigidbody2D : Component
{
    internal const float step = 0.02f;
    internal Vector3 velocity;
    public void AddForce(Vector2 force) => velocity = velocity + new Vector3(force.x, force.y, 0) * step;
}

public struct JointMotor2D { public float motorSpeed; }

public class SliderJoint2D : Behaviour { public JointMotor2D motor; }

public class Collider2D : Behaviour { }

public class Collision2D { public Collider2D collider; }

public class ScriptableObject : Object { }

public class SerializeField : Attribute { }

public class CreateAssetMenu : Attribute
{
    public string fileName, menuName;
    public int order;
}
