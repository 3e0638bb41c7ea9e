// Stand-in for the Unity engine: vectors, rotations, rectangles, colours and layer masks.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static readonly Vector3 forward = new Vector3(0, 0, 1);

        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 way = target - current;
            float distance = way.magnitude;
            return distance <= maxDistanceDelta ? target : current + way * (maxDistanceDelta / distance);
        }
    }

    // Kept as Euler angles in degrees: x is pitch (positive looks down), y is yaw (0 looks along +z,
    // 90 along +x), z is roll.
    public struct Quaternion
    {
        Vector3 euler;

        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { euler = new Vector3(x, y, z) }; }

        public Vector3 eulerAngles { get { return new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z)); } }

        static float Wrap(float angle) { angle %= 360; return angle < 0 ? angle + 360 : angle; }

        // Turns v by z, then x, then y, as the engine applies Euler angles.
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double r = Math.PI / 180, cx = Math.Cos(q.euler.x * r), sx = Math.Sin(q.euler.x * r);
            double cy = Math.Cos(q.euler.y * r), sy = Math.Sin(q.euler.y * r), cz = Math.Cos(q.euler.z * r), sz = Math.Sin(q.euler.z * r);
            double x1 = v.x * cz - v.y * sz, y1 = v.x * sz + v.y * cz;
            double y2 = y1 * cx - v.z * sx, z2 = y1 * sx + v.z * cx;
            return new Vector3((float)(x1 * cy + z2 * sy), (float)y2, (float)(z2 * cy - x1 * sy));
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static readonly Color green = new Color(0, 1, 0), yellow = new Color(1, 0.92f, 0.016f), red = new Color(1, 0, 0);
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static int Max(int a, int b) { return Math.Max(a, b); }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }
}
