using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dressing prefab and its clones along the road.
/// </summary>
public class Prefab
{
    public GameObject prefabToClone;
    public List<Clone> clones = new List<Clone>();

    private TerrainData m_terrainData;
    private ChunkPool m_chunkPool;

    public Prefab(TerrainData a_terrainData, ChunkPool a_chunkPool, GameObject a_prefabToClone)
    {
        m_terrainData = a_terrainData;
        m_chunkPool = a_chunkPool;
        prefabToClone = a_prefabToClone;
    }

    public void InsertClone(Vector3 a_localPosition, Quaternion a_localRotation, float a_offset)
    {
        clones.Add(new Clone(m_terrainData, m_chunkPool, prefabToClone, a_localPosition, a_localRotation, a_offset));
    }

    public void DeleteClone(int a_index)
    {
        Object.Destroy(clones[a_index].gameObject);
        clones.RemoveAt(a_index);
    }

    /// <summary>
    /// Adds a copy of the clone, with its transform and offset, at the end of the list.
    /// </summary>
    public void DuplicateClone(int a_index)
    {
        Transform temp_transform = clones[a_index].gameObject.transform;
        InsertClone(temp_transform.localPosition, temp_transform.localRotation, clones[a_index].offset);
        clones[clones.Count - 1].gameObject.transform.localScale = temp_transform.localScale;
    }

    /// <summary>
    /// Deletes the clones whose local x lies from a_min to a_max, both included.
    /// </summary>
    public void DeleteClonesBetween(float a_min, float a_max)
    {
        for (int i = clones.Count - 1; i >= 0; i--)
        {
            float temp_x = clones[i].gameObject.transform.localPosition.x;
            if (temp_x >= a_min && temp_x <= a_max)
            {
                DeleteClone(i);
            }
        }
    }

    public void DeleteAllClones()
    {
        for (int i = clones.Count - 1; i >= 0; i--)
        {
            DeleteClone(i);
        }
    }
}
