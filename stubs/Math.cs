// Stand-in for Unity's Vector3, Quaternion, Color and Ray: the members the scripts and the stand-in use.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        /// <summary>
        /// Any index other than 0 or 1 gives z in this stub, whereas Unity throws an
        /// IndexOutOfRangeException outside 0 to 2.
        /// </summary>
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : default;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var way = target - current;
            return way.magnitude <= maxDistanceDelta ? target : current + way.normalized * maxDistanceDelta;
        }
    }

    // A rotation, kept as the three axes that it turns x, y and z into.
    public struct Quaternion
    {
        Vector3 right, up, forward;

        public static Quaternion identity => new Quaternion { right = new Vector3(1, 0, 0), up = Vector3.up, forward = Vector3.forward };

        public static Vector3 operator *(Quaternion q, Vector3 v) => q.right * v.x + q.up * v.y + q.forward * v.z;

        // z along forward, y as near world up as it can be; straight up or down, x stays the world's x.
        public static Quaternion LookRotation(Vector3 forward)
        {
            // A zero forward gives this stub a rotation whose up and forward axes are zero,
            // whereas Unity returns the identity and logs a message.
            var f = forward.normalized;
            var r = Vector3.Cross(Vector3.up, f);
            r = r.magnitude < 1e-5f ? new Vector3(1, 0, 0) : r.normalized;
            return new Quaternion { right = r, up = Vector3.Cross(f, r), forward = f };
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }
}
