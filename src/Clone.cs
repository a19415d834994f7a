using UnityEngine;

/// <summary>
/// One placed copy of a dressing prefab, a child of the chunk pool's transform, kept on the road
/// surface at its offset above it.
/// </summary>
public class Clone
{
    public GameObject gameObject;
    public float offset;

    private ChunkPool m_chunkPool;

    public Clone(TerrainData a_terrainData, ChunkPool a_chunkPool, GameObject a_prefab, Vector3 a_localPosition, Quaternion a_localRotation, float a_offset)
    {
        m_chunkPool = a_chunkPool;
        gameObject = Object.Instantiate(a_prefab, a_chunkPool.GetTransform());
        gameObject.transform.localPosition = a_localPosition;
        gameObject.transform.localRotation = a_localRotation;
        offset = a_offset;
        Adjust();
    }

    public void Update(Vector3 a_localPosition, Quaternion a_localRotation, Vector3 a_localScale, float a_offset)
    {
        gameObject.transform.localPosition = a_localPosition;
        gameObject.transform.localRotation = a_localRotation;
        gameObject.transform.localScale = a_localScale;
        offset = a_offset;
        Adjust();
    }

    /// <summary>
    /// Moves the clone to the closest point of the road segment under its x, raised by offset; its
    /// z is kept.
    /// </summary>
    public void Adjust()
    {
        Vector3 temp_position = gameObject.transform.localPosition;
        Chunk temp_chunk = m_chunkPool.chunks[m_chunkPool.GetChunkIndex(temp_position.x)];

        int i = 0;
        while (i < temp_chunk.points.Count - 2 && temp_chunk.points[i + 1].x < temp_position.x)
        {
            i++;
        }

        Vector3 temp_surface = MathUtils.ClosestPointOnSegment(new Vector3(temp_position.x, temp_position.y, 0f),
            temp_chunk.points[i], temp_chunk.points[Mathf.Min(i + 1, temp_chunk.points.Count - 1)]);
        gameObject.transform.localPosition = new Vector3(temp_surface.x, temp_surface.y + offset, temp_position.z);
    }
}
