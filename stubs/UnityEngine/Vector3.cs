// Stand-in for Unity's UnityEngine.Vector3: a 3D vector with real math.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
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

        public Vector3(float x, float y)
        {
            this.x = x;
            this.y = y;
            this.z = 0f;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
        public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
        public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

        /// <summary>This vector with length 1, or zero when it is too short to tell a direction.</summary>
        public Vector3 normalized
        {
            get
            {
                float temp_length = magnitude;
                return temp_length > 1E-05f ? this / temp_length : zero;
            }
        }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

        /// <summary>Unsigned angle in degrees between two directions.</summary>
        public static float Angle(Vector3 from, Vector3 to)
        {
            float temp_denominator = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
            if (temp_denominator < 1E-15f)
            {
                return 0f;
            }
            return (float)Math.Acos(Mathf.Clamp(Dot(from, to) / temp_denominator, -1f, 1f)) * Mathf.Rad2Deg;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        /// <summary>Turns a toward b as directions and blends their lengths linearly; t is clamped.</summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            float temp_lengthA = a.magnitude;
            float temp_lengthB = b.magnitude;
            if (temp_lengthA < 1E-05f || temp_lengthB < 1E-05f)
            {
                return Lerp(a, b, t);
            }
            Vector3 temp_dirA = a / temp_lengthA;
            Vector3 temp_dirB = b / temp_lengthB;
            float temp_dot = Mathf.Clamp(Dot(temp_dirA, temp_dirB), -1f, 1f);
            Vector3 temp_ortho = temp_dirB - temp_dirA * temp_dot;
            if (temp_ortho.magnitude < 1E-05f)
            {
                return Lerp(a, b, t);
            }
            float temp_angle = (float)Math.Acos(temp_dot) * t;
            Vector3 temp_dir = temp_dirA * (float)Math.Cos(temp_angle) + temp_ortho.normalized * (float)Math.Sin(temp_angle);
            return temp_dir * Mathf.LerpUnclamped(temp_lengthA, temp_lengthB, t);
        }

        /// <summary>
        /// Moves current toward target as a critically damped spring over this frame's
        /// Time.deltaTime, keeping the speed in currentVelocity, without overshooting the target.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
        {
            float temp_deltaTime = Time.deltaTime;
            smoothTime = Math.Max(0.0001f, smoothTime);
            float temp_omega = 2f / smoothTime;
            float temp_x = temp_omega * temp_deltaTime;
            float temp_exp = 1f / (1f + temp_x + 0.48f * temp_x * temp_x + 0.235f * temp_x * temp_x * temp_x);
            Vector3 temp_change = current - target;
            Vector3 temp_step = (currentVelocity + temp_omega * temp_change) * temp_deltaTime;
            currentVelocity = (currentVelocity - temp_omega * temp_step) * temp_exp;
            Vector3 temp_output = target + (temp_change + temp_step) * temp_exp;
            if (Dot(target - current, temp_output - target) > 0f)
            {
                temp_output = target;
                currentVelocity = zero;
            }
            return temp_output;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>
        /// Unity also defines unary minus for Vector3, but this stub has none, so -v does not
        /// compile and Vector3.zero - v is needed instead.
        /// </summary>
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        /// <summary>Equal when the difference is shorter than 1e-5, as Unity.</summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1E-10f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public override bool Equals(object other)
        {
            if (!(other is Vector3))
            {
                return false;
            }
            Vector3 temp_other = (Vector3)other;
            return x.Equals(temp_other.x) && y.Equals(temp_other.y) && z.Equals(temp_other.z);
        }

        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }
}
