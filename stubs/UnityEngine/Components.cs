// Stands in for the Unity engine: components and settings kept as values; nothing is drawn,
// heard or simulated.

namespace UnityEngine;

public class Light : Behaviour
{
    public float intensity = 1;
}

public class AudioClip
{
    /// <summary>
    /// Settable here, where Unity's length is read-only.
    /// </summary>
    public float length;
}

// Playing for its clip's length of loop time.
public class AudioSource : Behaviour
{
    public AudioClip clip;
    private double? playedAt;

    public bool isPlaying => PlayerLoop.now < playedAt + clip.length;

    public void Play() => playedAt = PlayerLoop.now;
}

public class Rigidbody : Component
{
    // Not the engine's.
    public Vector3 addedForce { get; private set; }

    /// <summary>
    /// Only sums the force and nothing moves, where Unity applies it in the physics step.
    /// </summary>
    public void AddForce(Vector3 force) => addedForce += force;
}

public class Collider : Component
{
}

public class Collision
{
    public GameObject gameObject { get; }

    public Collision(GameObject gameObject) => this.gameObject = gameObject;
}

public class Material
{
    private readonly Dictionary<string, object> values = new();

    public void SetFloat(string name, float value) => values[name] = value;

    public float GetFloat(string name) => (float)values[name];

    public void SetColor(string name, Color value) => values[name] = value;

    public Color GetColor(string name) => (Color)values[name];
}

public static class RenderSettings
{
    public static Material skybox = new Material();
}

public struct Keyframe
{
    public float time, value;

    public Keyframe(float time, float value) => (this.time, this.value) = (time, value);
}

// Linear between keys.
public class AnimationCurve
{
    private readonly Keyframe[] keys;

    public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

    public float Evaluate(float time)
    {
        // Needs two keys or more, since fewer make Math.Clamp throw; Unity gives a lone key's
        // value, or 0 with none.
        int i = Math.Clamp(Array.FindLastIndex(keys, k => k.time < time) + 1, 1, keys.Length - 1);
        float t = Math.Clamp((time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time), 0, 1);
        return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * t;
    }
}

public struct GradientColorKey
{
    public Color color;
    public float time;

    public GradientColorKey(Color col, float time) => (color, this.time) = (col, time);
}

public class Gradient
{
    public GradientColorKey[] colorKeys;

    public Color Evaluate(float time) => new Color(Channel(c => c.r, time), Channel(c => c.g, time), Channel(c => c.b, time));

    private float Channel(Func<Color, float> channel, float time) =>
        new AnimationCurve(colorKeys.Select(k => new Keyframe(k.time, channel(k.color))).ToArray()).Evaluate(time);
}

public static class Input
{
    internal static readonly Dictionary<string, float> axes = new();

    /// <summary>
    /// An unknown axis gives 0 here, where Unity throws an ArgumentException.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

    // Not the engine's.
    public static void SetAxis(string axisName, float value) => axes[axisName] = value;
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}
