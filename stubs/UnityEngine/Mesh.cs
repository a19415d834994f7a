// Stand-in for Unity's UnityEngine.Mesh: vertices and triangles, combined with real math.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        public int[] triangles { get; set; } = new int[0];

        /// <summary>
        /// Replaces this mesh with the given meshes, each moved by its matrix (submeshes are not
        /// kept: nothing is drawn).
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes)
        {
            var temp_vertices = new List<Vector3>();
            var temp_triangles = new List<int>();
            foreach (var temp_instance in combine)
            {
                int temp_offset = temp_vertices.Count;
                var m = temp_instance.transform;
                foreach (var v in temp_instance.mesh.vertices)
                {
                    temp_vertices.Add(new Vector3(m.m00 * v.x + m.m01 * v.y + m.m02 * v.z + m.m03, m.m10 * v.x + m.m11 * v.y + m.m12 * v.z + m.m13, m.m20 * v.x + m.m21 * v.y + m.m22 * v.z + m.m23));
                }
                foreach (var temp_index in temp_instance.mesh.triangles) temp_triangles.Add(temp_index + temp_offset);
            }
            vertices = temp_vertices.ToArray();
            triangles = temp_triangles.ToArray();
        }
    }
}
