// Stand-in for Unity's UnityEngine.Quaternion: a rotation with real math (Unity's Z, then X, then Y Euler order).
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

        /// <summary>Rotation of angle degrees about axis.</summary>
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 temp_axis = axis.normalized;
            double temp_half = angle * Mathf.Deg2Rad * 0.5;
            float temp_sin = (float)Math.Sin(temp_half);
            return new Quaternion(temp_axis.x * temp_sin, temp_axis.y * temp_sin, temp_axis.z * temp_sin, (float)Math.Cos(temp_half));
        }

        /// <summary>Rotates z degrees about z, then x about x, then y about y, as Unity.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        }

        public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

        public static Quaternion Inverse(Quaternion rotation)
        {
            float temp_lengthSq = rotation.x * rotation.x + rotation.y * rotation.y + rotation.z * rotation.z + rotation.w * rotation.w;
            return new Quaternion(-rotation.x / temp_lengthSq, -rotation.y / temp_lengthSq, -rotation.z / temp_lengthSq, rotation.w / temp_lengthSq);
        }

        /// <summary>The rotation rhs followed by lhs.</summary>
        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        /// <summary>The point rotated by rotation.</summary>
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Vector3 temp_axis = new Vector3(rotation.x, rotation.y, rotation.z);
            Vector3 temp_t = 2f * Vector3.Cross(temp_axis, point);
            return point + rotation.w * temp_t + Vector3.Cross(temp_axis, temp_t);
        }

        /// <summary>Equal when the two rotations are the same within Unity's tolerance.</summary>
        public static bool operator ==(Quaternion lhs, Quaternion rhs)
        {
            return lhs.x * rhs.x + lhs.y * rhs.y + lhs.z * rhs.z + lhs.w * rhs.w > 0.999999f;
        }

        public static bool operator !=(Quaternion lhs, Quaternion rhs) { return !(lhs == rhs); }

        public override bool Equals(object other)
        {
            if (!(other is Quaternion))
            {
                return false;
            }
            Quaternion temp_other = (Quaternion)other;
            return x.Equals(temp_other.x) && y.Equals(temp_other.y) && z.Equals(temp_other.z) && w.Equals(temp_other.w);
        }

        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }
    }
}
