// Stand-in for the Unity engine: no engine runs here, so Engine.Run plays the scene's frames and speaker, animator and renderer only print or do nothing.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine {
    internal static List<GameObject> objects = new();
    internal static List<System.Func<bool>> tweens = new();
    static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();
    internal static int frames;

    public static void Reset() {
        objects.Clear(); tweens.Clear(); touching.Clear(); frames = 0; GUI.color = Color.white;
    }

    internal static void Log(string line) => System.Console.WriteLine($"{Time.time:0.00} {line}");

    // Calls act on each script whose object is active, as long as it stays active.
    static void Each(System.Action<MonoBehaviour> act) {
        foreach (var m in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray())
            if (m.gameObject.activeInHierarchy) act(m);
    }

    static void Touch(GameObject g, Collider2D other) {
        foreach (var m in g.components.OfType<MonoBehaviour>().ToArray()) m.Send("OnTriggerEnter2D", other);
    }

    // Plays frames of 0.02 s, the time going up first: Start, Update, invokes, tweens, motion and triggers, OnGUI.
    public static void Run(float seconds) {
        for (int n = (int)System.Math.Round(seconds * 50); n > 0; n--) {
            frames++;
            Each(m => { if (!m.started) { m.started = true; m.Send("Start"); } });
            Each(m => m.Send("Update"));
            Each(m => m.RunInvokes());
            tweens.RemoveAll(t => !t());
            var live = objects.Where(o => o.activeInHierarchy).ToArray();
            foreach (var body in live.Select(o => o.rigidbody2D).Where(b => b != null))
                body.transform.position += new Vector3(body.velocity.x / 50, body.velocity.y / 50);
            var boxes = live.Select(o => o.GetComponent<BoxCollider2D>()).Where(b => b != null).ToArray();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++) {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 p = a.transform.position, q = b.transform.position;
                    // Unlike Unity, no Rigidbody2D is needed for a trigger message, and the boxes
                    // are tested without scale or rotation.
                    bool overlap = (a.isTrigger || b.isTrigger) && System.Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && System.Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y;
                    if (!overlap) touching.Remove((a, b));
                    else if (touching.Add((a, b))) { Touch(a.gameObject, b); Touch(b.gameObject, a); }
                }
            Each(m => m.Send("OnGUI"));
        }
    }
}

public class Object {
    public string name;
    bool destroyed;

    public static implicit operator bool(Object o) => o != null && !o.destroyed;

    public override string ToString() => $"{name} ({GetType().FullName})";

    // Copies a GameObject, its tag and its components, as an active object.
    public static Object Instantiate(Object original) {
        // Unlike Unity, child objects are not copied, an inactive original still yields an active
        // copy, and no Awake reaches the copied scripts.
        var source = (GameObject)original;
        var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
        copy.transform.position = source.transform.position;
        foreach (var c in source.components.Where(c => c is not Transform)) {
            var clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        return copy;
    }

    public static void Destroy(Object o) {
        // Takes effect at once, unlike Unity, which destroys at the end of the frame. Child
        // objects are kept and only go inactive.
        o.destroyed = true;
        if (o is GameObject g) { g.transform.parent = null; Engine.objects.Remove(g); }
    }

    public static void DestroyObject(Object o) => Destroy(o);
}

public class GameObject : Object {
    public string tag = "Untagged";
    internal List<Component> components = new();
    public Transform transform;
    bool activeSelf = true;

    public GameObject(string name) {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public GameObject gameObject => this;
    public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
    public bool activeInHierarchy => this && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();

    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() {
        var c = new T { gameObject = this };
        components.Add(c);
        // Awake is sent even when the object is inactive, unlike Unity, which waits until the
        // object becomes active.
        c.Send("Awake");
        return c;
    }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class MonoBehaviour : Component {
    internal bool started;
    List<(string method, float due, float rate)> invokes = new();

    public AudioSource audio => GetComponent<AudioSource>();

    public void InvokeRepeating(string method, float delay, float rate) => invokes.Add((method, Time.time + delay, rate));
    public void CancelInvoke() => invokes.Clear();

    internal void RunInvokes() {
        for (int i = 0; i < invokes.Count; i++)
            if (invokes[i].due <= Time.time + 0.001f) {
                var (method, due, rate) = invokes[i];
                invokes[i] = (method, due + rate, rate);
                Send(method);
            }
    }
}

public class Transform : Component {
    Transform up;
    Vector3 local;
    List<Transform> children = new();

    public Vector3 position {
        // Only adds offsets. Unity's position also applies the parents' rotation and scale, and
        // has a z that this stub drops.
        get => up == null ? local : up.position + local;
        set => local = up == null ? value : value - up.position;
    }

    // Keeps the world position, as Unity does.
    public Transform parent {
        get => up;
        set { var p = position; up?.children.Remove(this); up = value; value?.children.Add(this); position = p; }
    }

    public Transform GetChild(int index) => children[index];
}

public class AudioClip : Object { public float length; }
public class Sprite : Object { }
public class Texture2D : Object { }
public class Material { public Color color; }
public class Renderer : Component { public Material material = new(); }
public class SpriteRenderer : Renderer { public Sprite sprite; }
public class TextMesh : Component { public string text; }
public class Collider2D : Component { }

public class BoxCollider2D : Collider2D {
    public bool isTrigger;
    public Vector2 size = new(1, 1);
}

// Mass 1 and no gravity: a force changes the velocity over one frame.
public class Rigidbody2D : Component {
    public Vector2 velocity;
    public void AddForce(Vector2 force) { velocity.x += force.x / 50; velocity.y += force.y / 50; }
}

public class Animator : Component {
    public void SetTrigger(string name) => Engine.Log($"{gameObject.name} trigger {name}");
}

public class AudioSource : Component {
    public AudioClip clip;
    float end;
    public bool isPlaying => Time.time < end;
    public void Play() { end = Time.time + clip.length; Engine.Log($"sound {clip.name}"); }
    public void PlayOneShot(AudioClip clip, float volume) => Engine.Log($"sound {clip.name}");
}

public static class PlayerPrefs {
    /// <summary>
    /// Held in memory only and kept across Engine.Reset. Unity's PlayerPrefs are saved between
    /// runs.
    /// </summary>
    static Dictionary<string, int> ints = new();
    public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var v) ? v : defaultValue;
    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Time { public static float time => Engine.frames / 50f; }

public static class Random {
    static System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Mathf {
    public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0, 1);
}

public static class Screen {
    /// <summary>
    /// These are fixed values that can be assigned. In Unity, width and height are read-only and
    /// report the actual display.
    /// </summary>
    public static int width = 800, height = 480, sleepTimeout;
}

public static class SleepTimeout { public const int NeverSleep = -1; }

// Draws nothing: there is no renderer here.
public static class GUI {
    public static Color color = Color.white;
    public static void DrawTexture(Rect position, Texture2D image) { }
}

/// <summary>
/// Stores none of its arguments, unlike Unity's Rect.
/// </summary>
public struct Rect { public Rect(float x, float y, float width, float height) { } }

public struct Color {
    public float r, g, b, a;
    public static Color white => new() { r = 1, g = 1, b = 1, a = 1 };
    public static implicit operator Color(Vector4 v) => new() { r = v.x, g = v.y, b = v.z, a = v.w };
}

public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 right => new(1, 0);
    public static Vector2 operator *(float k, Vector2 v) => new(k * v.x, k * v.y);
    public static Vector2 operator -(Vector2 v) => new(-v.x, -v.y);
}

public struct Vector3 {
    public float x, y;
    public Vector3(float x, float y) { this.x = x; this.y = y; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y);
}

public struct Vector4 {
    public float x, y, z, w;
    public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
}
