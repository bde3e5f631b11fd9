// Stand-in for the Unity engine: Mathf, Random, Vector2/3/4, Rect and Color, as far as src/ and
// the start call them.
namespace UnityEngine
{
    /// <summary>
    /// Supplies the math value types as plain structs with public fields. Mathf forwards to
    /// System.Math with float casts, and Random draws from one shared System.Random, so all Range
    /// calls of a run come from one sequence.
    /// </summary>
    public static class Mathf
    {
        public const float Rad2Deg = (float)(180.0 / System.Math.PI);

        public static int Clamp(int value, int min, int max) => value < min ? min : max < value ? max : value;

        public static float Clamp(float value, float min, float max) => value < min ? min : max < value ? max : value;

        public static float Clamp01(float value) => Clamp(value, 0f, 1f);

        public static float Pow(float f, float p) => (float)System.Math.Pow(f, p);

        public static float Log(float f, float p) => (float)System.Math.Log(f, p);

        public static float Atan2(float y, float x) => (float)System.Math.Atan2(y, x);

        // Halves go to the even number, as in Unity.
        public static int RoundToInt(float f) => (int)System.Math.Round(f);
    }

    public static class Random
    {
        // Seeded once, so that a run of the host repeats exactly.
        private static readonly System.Random itsRandom = new System.Random(1);

        public static int Range(int minInclusive, int maxExclusive) => itsRandom.Next(minInclusive, maxExclusive);
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0f, 0f);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public static Vector3 down => new Vector3(0f, -1f, 0f);
        public static Vector3 left => new Vector3(-1f, 0f, 0f);

        public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point) => x <= point.x && point.x < x + width && y <= point.y && point.y < y + height;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }
}
