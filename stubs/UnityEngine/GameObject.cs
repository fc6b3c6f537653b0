// Stands in for the Unity engine: objects, components, coroutines and a player loop. Its state
// is static; PlayerLoop.Clear starts a fresh scene.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public class Object
{
    /// <summary>
    /// Copies only the name and tag into a new active object; Unity also clones the components,
    /// keeps the active state and appends "(Clone)" to the name.
    /// </summary>
    public static GameObject Instantiate(GameObject original) => new GameObject(original.name) { tag = original.tag };
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        PlayerLoop.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];

    /// <summary>
    /// Only sets the flag, with no OnEnable or OnDisable calls as in Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public bool CompareTag(string tag) => this.tag == tag;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        // Awake runs at once even on an inactive object, where Unity waits until the object is
        // activated.
        PlayerLoop.Send(component, "Awake");
        return component;
    }

    /// <summary>
    /// A missing receiver is skipped silently, where Unity by default logs an error.
    /// </summary>
    public void SendMessage(string methodName, object value) =>
        Array.ForEach(components.ToArray(), c => PlayerLoop.Send(c, methodName, value));

    public static GameObject[] FindGameObjectsWithTag(string tag) =>
        PlayerLoop.objects.Where(o => o.activeSelf && o.CompareTag(tag)).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class Behaviour : Component
{
    public bool enabled { get; set; } = true;
}

// World values only: a parent's moves don't carry its children.
public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    private readonly List<Transform> children = new();

    public Vector3 eulerAngles
    {
        get => rotation.eulerAngles;
        set => rotation = Quaternion.Euler(value.x, value.y, value.z);
    }

    public Vector3 up
    {
        get => rotation * Vector3.up;
        set => rotation = Quaternion.FromToRotation(Vector3.up, value);
    }

    public Vector3 forward => rotation * Vector3.forward;

    public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform parent) => parent.children.Add(this);
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    private readonly List<Coroutine> coroutines = new();

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine coroutine = new Coroutine { routine = routine };
        coroutines.Add(coroutine);
        Step(coroutine);
        return coroutine;
    }

    public void StopCoroutine(Coroutine routine) => coroutines.Remove(routine);

    public void StopAllCoroutines() => coroutines.Clear();

    // Skips one that another stopped earlier in this frame.
    internal void StepDueCoroutines() => Array.ForEach(coroutines.ToArray(), c =>
    {
        if (coroutines.Contains(c) && c.resumeAt <= PlayerLoop.now + 1e-6)
        {
            Step(c);
        }
    });

    private void Step(Coroutine coroutine)
    {
        if (!coroutine.routine.MoveNext())
        {
            coroutines.Remove(coroutine);
        }
        // Any yield but WaitForSeconds resumes at now, so a coroutine started in Start or Update
        // steps again in that same frame, where Unity waits a frame.
        coroutine.resumeAt = PlayerLoop.now + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
    }
}

public class Coroutine
{
    internal IEnumerator routine;
    internal double resumeAt;
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Time
{
    /// <summary>
    /// Gives the frame length even inside FixedUpdate, where Unity returns fixedDeltaTime.
    /// </summary>
    public static float deltaTime => (float)PlayerLoop.frameTime;
    public static float fixedDeltaTime => 0.02f;
    public static float time => (float)PlayerLoop.now;
}

// Not the engine's: frames of 0.02 s or as given, with physics steps of 0.02 s as they fall due.
public static class PlayerLoop
{
    internal static readonly List<GameObject> objects = new();
    internal static double now, physicsNow, frameTime;

    public static void Clear()
    {
        objects.Clear();
        now = physicsNow = 0;
        Input.axes.Clear();
        RenderSettings.skybox = new Material();
        SceneManagement.SceneManager.loadedScenes.Clear();
    }

    public static void Run(float seconds, double frameTime = 0.02)
    {
        PlayerLoop.frameTime = frameTime;
        for (int frame = (int)Math.Round(seconds / frameTime); frame > 0; frame--)
        {
            now += frameTime;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            for (; physicsNow < now - 1e-6; physicsNow += 0.02)
            {
                Array.ForEach(Behaviours(), b => Send(b, "FixedUpdate"));
            }
            Array.ForEach(Behaviours(), b => Send(b, "Update"));
            Array.ForEach(Behaviours(), b => b.StepDueCoroutines());
            Array.ForEach(Behaviours(), b => Send(b, "LateUpdate"));
        }
    }

    private static MonoBehaviour[] Behaviours() => objects.Where(o => o.activeSelf)
        .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();

    // Calls a message method by name, private ones too.
    internal static void Send(Component target, string methodName, params object[] args) => target.GetType()
        .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
        ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
}
