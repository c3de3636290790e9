// Stand-in for the Unity engine (UnityEngine): its math types, with only the members that the scripts in src/ use.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static Vector2 up
        {
            get { return new Vector2(0, 1); }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        }

        /// <summary>The unsigned angle between the two, in degrees; 0 when either is zero.</summary>
        public static float Angle(Vector2 from, Vector2 to)
        {
            float lengths = MathF.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
            if (lengths == 0)
                return 0;
            return MathF.Acos(Mathf.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) * 180 / MathF.PI;
        }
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

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public float magnitude
        {
            get { return MathF.Sqrt(x * x + y * y + z * z); }
        }

        public void Normalize()
        {
            float length = magnitude;
            this = length > 1e-5f ? new Vector3(x / length, y / length, z / length) : zero;
        }

        /// <summary>
        /// Prints up to two decimals with trailing zeros dropped, such as (1, 0.5, 0), whereas
        /// Unity's ToString prints a fixed number of decimals.
        /// </summary>
        public override string ToString()
        {
            return $"({x:0.##}, {y:0.##}, {z:0.##})";
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity
        {
            get { return new Quaternion { w = 1 }; }
        }

        /// <summary>Turns z degrees about the z axis, then x about x, then y about y.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            var q = N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180);
            return new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
        }

        /// <summary>Scales to unit length; a near-zero quaternion becomes identity.</summary>
        public void Normalize()
        {
            float length = MathF.Sqrt(x * x + y * y + z * z + w * w);
            this = length > 1e-5f ? new Quaternion { x = x / length, y = y / length, z = z / length, w = w / length } : identity;
        }

        public override string ToString()
        {
            return $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
        }
    }

    public struct Matrix4x4
    {
        // Held as System.Numerics keeps it: points are rows, so a * b in Unity's terms is b.m * a.m here.
        internal N.Matrix4x4 m;

        public static Matrix4x4 identity
        {
            get { return new Matrix4x4 { m = N.Matrix4x4.Identity }; }
        }

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            return new Matrix4x4
            {
                m = N.Matrix4x4.CreateScale(s.x, s.y, s.z) * N.Matrix4x4.CreateFromQuaternion(new N.Quaternion(q.x, q.y, q.z, q.w))
                    * N.Matrix4x4.CreateTranslation(pos.x, pos.y, pos.z)
            };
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

        public Vector2 center
        {
            get { return new Vector2(x + width / 2, y + height / 2); }
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }

        public override string ToString()
        {
            return $"({x:0.##}, {y:0.##}, {width:0.##}, {height:0.##})";
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0, 1);
        }

        /// <summary>Rounds half to even.</summary>
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        /// <summary>
        /// The tolerance here is 1e-6 times the larger of 1 and both magnitudes, so near zero any
        /// two values less than 1e-6 apart count as equal. Unity scales by the magnitudes alone,
        /// with a floor of eight times float epsilon, so it tells such small values apart.
        /// </summary>
        public static bool Approximately(float a, float b)
        {
            return Math.Abs(a - b) < 1e-6f * Math.Max(1, Math.Max(Math.Abs(a), Math.Abs(b)));
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max)
        {
            return min < max ? generator.Next(min, max) : min;
        }
    }
}
