// Stand-in for Unity's math types (UnityEngine): vectors, rotations and the few Mathf calls the
// scripts make.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x; this.y = y;
        }

        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        /// <summary>
        /// A critically damped spring over Time.deltaTime: the exact solution of
        /// x'' = -w^2 x - 2w x' with w = 2 / smoothTime, started from the offset and velocity.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            // Unity clamps smoothTime to a small minimum, takes an optional maxSpeed, approximates
            // the exponential with a polynomial and guards against passing the target. Here a
            // smoothTime of 0 makes w infinite, and results can differ slightly from Unity's.
            float w = 2f / smoothTime, t = Time.deltaTime;
            Vector3 offset = current - target;
            Vector3 slope = currentVelocity + offset * w;
            float decay = (float)Math.Exp(-w * t);
            currentVelocity = (currentVelocity - slope * (w * t)) * decay;
            return target + (offset + slope * t) * decay;
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>
        /// Degrees about z, then x, then y, in Unity's order.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => About(0, 1, 0, y) * About(1, 0, 0, x) * About(0, 0, 1, z);

        private static Quaternion About(float ax, float ay, float az, float degrees)
        {
            float s = (float)Math.Sin(degrees * Math.PI / 360);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Math.PI / 360));
        }

        internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        /// <summary>
        /// Turns along the shorter arc by at most maxDegreesDelta, and lands on to when it is nearer.
        /// </summary>
        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            double dot = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
            double sign = dot < 0 ? -1 : 1;
            double half = Math.Acos(Math.Min(Math.Abs(dot), 1));
            double degrees = half * 360 / Math.PI;
            if (degrees <= maxDegreesDelta)
            {
                return to;
            }
            double t = maxDegreesDelta / degrees;
            double a = Math.Sin((1 - t) * half) / Math.Sin(half), b = sign * Math.Sin(t * half) / Math.Sin(half);
            return new Quaternion((float)(a * from.x + b * to.x), (float)(a * from.y + b * to.y), (float)(a * from.z + b * to.z), (float)(a * from.w + b * to.w));
        }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;
    }
}
