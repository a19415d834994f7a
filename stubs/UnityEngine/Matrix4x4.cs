// Stand-in for Unity's UnityEngine.Matrix4x4: a transform matrix (row, column fields) with real
// math; its bottom row, always 0 0 0 1, is not kept.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Matrix4x4
    {
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;

        /// <summary>The matrix that scales by s, then rotates by q, then moves by pos.</summary>
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 temp_xAxis = q * new Vector3(s.x, 0f, 0f);
            Vector3 temp_yAxis = q * new Vector3(0f, s.y, 0f);
            Vector3 temp_zAxis = q * new Vector3(0f, 0f, s.z);
            Matrix4x4 temp_m = new Matrix4x4();
            temp_m.m00 = temp_xAxis.x; temp_m.m01 = temp_yAxis.x; temp_m.m02 = temp_zAxis.x; temp_m.m03 = pos.x;
            temp_m.m10 = temp_xAxis.y; temp_m.m11 = temp_yAxis.y; temp_m.m12 = temp_zAxis.y; temp_m.m13 = pos.y;
            temp_m.m20 = temp_xAxis.z; temp_m.m21 = temp_yAxis.z; temp_m.m22 = temp_zAxis.z; temp_m.m23 = pos.z;
            return temp_m;
        }
    }
}
