// Stand-in for Unity's math types (Vector2, Vector3, Quaternion, Rect, Color, Mathf): only what the
// scripts use. A Quaternion here only carries Euler angles.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})"); }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
        public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})"); }
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) { return new Color { r = c.r / 255f, g = c.g / 255f, b = c.b / 255f, a = c.a / 255f }; }
    }

    /// <summary>
    /// Mathf here lacks Unity's float overload of Abs and most other members, so such calls would
    /// not compile against this stub.
    /// </summary>
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static int Abs(int value) { return Math.Abs(value); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
    }
}
