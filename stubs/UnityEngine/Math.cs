// Stands in for the Unity engine: vectors, rotations, colours and random numbers.

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    internal static Vector3 forward => new Vector3(0, 0, 1);

    internal float magnitude => MathF.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

    internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    internal static Vector3 Cross(Vector3 a, Vector3 b) =>
        new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

    /// <summary>
    /// A zero vector normalizes to zero here, so the angle comes out as 90, where Unity returns 0.
    /// </summary>
    internal static float Angle(Vector3 from, Vector3 to) =>
        MathF.Acos(Math.Clamp(Dot(from.normalized, to.normalized), -1, 1)) * 180 / MathF.PI;

    public static float SignedAngle(Vector3 from, Vector3 to, Vector3 axis) =>
        Dot(axis, Cross(from, to)) < 0 ? -Angle(from, to) : Angle(from, to);

    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion
{
    internal float x, y, z, w;

    internal Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    // Turns about z, then x, then y, in degrees.
    public static Quaternion Euler(float x, float y, float z) =>
        AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

    private static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        axis = axis * MathF.Sin(angle * MathF.PI / 360) * (1 / axis.magnitude);
        return new Quaternion(axis.x, axis.y, axis.z, MathF.Cos(angle * MathF.PI / 360));
    }

    public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
    {
        Vector3 axis = Vector3.Cross(fromDirection, toDirection);
        if (axis.magnitude < 1e-6f)
        {
            // Parallel or opposite: any square axis will do.
            axis = Vector3.Cross(fromDirection, MathF.Abs(fromDirection.x) < 0.9f ? Vector3.right : Vector3.up);
        }
        return AngleAxis(Vector3.Angle(fromDirection, toDirection), axis);
    }

    // The Euler turns read back, each in 0..360.
    public Vector3 eulerAngles => new Vector3(
        Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
        Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
        Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

    private static float Degrees(float radians) => (radians * 180 / MathF.PI % 360 + 360) % 360;

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
        a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

    public static Vector3 operator *(Quaternion rotation, Vector3 point)
    {
        Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
        Vector3 twice = Vector3.Cross(axis, point) * 2;
        return point + twice * rotation.w + Vector3.Cross(axis, twice);
    }
}

public static class Mathf
{
    public static float Sin(float f) => MathF.Sin(f);

    public static float Cos(float f) => MathF.Cos(f);
}

public static class Random
{
    private static readonly System.Random generator = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);

    public static Vector3 onUnitSphere => Point((float)generator.NextDouble() * 2 - 1, (float)generator.NextDouble() * 2 * MathF.PI);

    private static Vector3 Point(float z, float turn) =>
        new Vector3(MathF.Sqrt(1 - z * z) * MathF.Cos(turn), MathF.Sqrt(1 - z * z) * MathF.Sin(turn), z);
}

public struct Color
{
    public float r, g, b;

    public Color(float r, float g, float b) => (this.r, this.g, this.b) = (r, g, b);
}
