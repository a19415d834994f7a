using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The road's chunks, one per spline curve in curve order, parented under one transform; chunk
/// points are in that transform's local space.
/// </summary>
public class ChunkPool
{
    public List<Chunk> chunks = new List<Chunk>();

    private TerrainData m_terrainData;
    private Transform m_parent;

    public ChunkPool(TerrainData a_terrainData, Transform a_parent)
    {
        m_terrainData = a_terrainData;
        m_parent = a_parent;
    }

    public void InsertChunk(List<Vector3> a_points, int a_index, int a_count)
    {
        chunks.Insert(a_index, new Chunk(m_terrainData, m_parent, a_points, a_index, a_count));
    }

    public void DeleteChunk(int a_index)
    {
        Object.Destroy(chunks[a_index].chunkObject);
        chunks.RemoveAt(a_index);
    }

    public void DeleteAllChunks()
    {
        while (chunks.Count > 0)
        {
            DeleteChunk(chunks.Count - 1);
        }
    }

    /// <summary>
    /// The first chunk whose end lies at or past a_localX: x before the road gives 0, x past it
    /// the last chunk.
    /// </summary>
    public int GetChunkIndex(float a_localX)
    {
        for (int i = 0; i < chunks.Count - 1; i++)
        {
            if (a_localX <= GetChunkEndPoint(i).x)
            {
                return i;
            }
        }

        return chunks.Count - 1;
    }

    public Vector3 GetEndPoint()
    {
        return GetChunkEndPoint(chunks.Count - 1);
    }

    public Vector3 GetChunkStartPoint(int a_index)
    {
        return chunks[a_index].points[0];
    }

    public Vector3 GetChunkEndPoint(int a_index)
    {
        return chunks[a_index].points[chunks[a_index].points.Count - 1];
    }

    public Transform GetTransform()
    {
        return m_parent;
    }
}
