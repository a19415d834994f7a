using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One curve of the road: a game object whose mesh holds the front face and the top face as two
/// submeshes (MeshUtils.CombineMeshes), with an edge collider along the road line on the "Road"
/// layer.
/// </summary>
public class Chunk
{
    public GameObject chunkObject;
    public MeshFilter meshFilter;
    public MeshRenderer meshRenderer;
    public List<Vector3> points;

    private TerrainData m_terrainData;
    private EdgeCollider2D m_collider;

    public Chunk(TerrainData a_terrainData, Transform a_parent, List<Vector3> a_points, int a_index, int a_count)
    {
        m_terrainData = a_terrainData;
        chunkObject = new GameObject("Chunk", typeof(MeshFilter), typeof(MeshRenderer), typeof(EdgeCollider2D));
        chunkObject.layer = LayerMask.NameToLayer(GameConstants.ROADMASK);
        chunkObject.transform.SetParent(a_parent, false);
        meshFilter = chunkObject.GetComponent<MeshFilter>();
        meshRenderer = chunkObject.GetComponent<MeshRenderer>();
        m_collider = chunkObject.GetComponent<EdgeCollider2D>();
        Update(a_points, a_index, a_count);
    }

    /// <summary>
    /// Rebuilds the mesh and the collider from the curve's points; the name tells the chunk's place
    /// among a_count.
    /// </summary>
    public void Update(List<Vector3> a_points, int a_index, int a_count)
    {
        points = a_points;
        chunkObject.name = "Chunk " + a_index + "/" + a_count;

        List<Mesh> temp_meshes = new List<Mesh>
        {
            BuildFace(new Vector3(0f, -m_terrainData.front.width, 0f), false),
            BuildFace(new Vector3(0f, 0f, m_terrainData.top.width), true)
        };
        CombinedMeshes temp_combined = MeshUtils.CombineMeshes(temp_meshes,
            new Material[] { m_terrainData.front.material, m_terrainData.top.material });
        meshFilter.sharedMesh = temp_combined.mesh;
        meshRenderer.sharedMaterials = temp_combined.materials;

        m_collider.points = points.Select(p => (Vector2)p).ToArray();
    }

    /// <summary>
    /// A strip from each road point to that point moved by a_extent, two clockwise triangles per
    /// segment: facing the camera for the front face, facing up for the top face.
    /// </summary>
    private Mesh BuildFace(Vector3 a_extent, bool a_isTop)
    {
        Vector3[] temp_vertices = new Vector3[points.Count * 2];
        for (int i = 0; i < points.Count; i++)
        {
            temp_vertices[i * 2] = points[i];
            temp_vertices[i * 2 + 1] = points[i] + a_extent;
        }

        int[] temp_quad = a_isTop ? new int[] { 0, 1, 2, 1, 3, 2 } : new int[] { 0, 2, 1, 2, 3, 1 };
        List<int> temp_triangles = new List<int>();
        for (int i = 0; i < points.Count - 1; i++)
        {
            foreach (int temp_corner in temp_quad)
            {
                temp_triangles.Add(i * 2 + temp_corner);
            }
        }

        Mesh temp_mesh = new Mesh();
        temp_mesh.vertices = temp_vertices;
        temp_mesh.triangles = temp_triangles.ToArray();
        return temp_mesh;
    }
}
