using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dressing prefabs of a map, each with its clones along the road of the chunk pool.
/// </summary>
public class PrefabPool
{
    public List<Prefab> prefabs = new List<Prefab>();

    private TerrainData m_terrainData;
    private ChunkPool m_chunkPool;

    public PrefabPool(TerrainData a_terrainData, ChunkPool a_chunkPool)
    {
        m_terrainData = a_terrainData;
        m_chunkPool = a_chunkPool;
    }

    public void InsertPrefab(GameObject a_prefabToClone)
    {
        prefabs.Add(new Prefab(m_terrainData, m_chunkPool, a_prefabToClone));
    }

    public void DeletePrefab(int a_index)
    {
        prefabs[a_index].DeleteAllClones();
        prefabs.RemoveAt(a_index);
    }

    public void DeleteAllPrefabs()
    {
        DeleteAllPrefabClones();
        prefabs.Clear();
    }

    public void DeleteAllPrefabClones()
    {
        foreach (Prefab temp_prefab in prefabs)
        {
            temp_prefab.DeleteAllClones();
        }
    }

    public void DeleteAllPrefabClonesBetween(float a_min, float a_max)
    {
        foreach (Prefab temp_prefab in prefabs)
        {
            temp_prefab.DeleteClonesBetween(a_min, a_max);
        }
    }

    public void DeleteAllPrefabClonesInChunk(int a_chunkIndex)
    {
        DeleteAllPrefabClonesBetween(m_chunkPool.GetChunkStartPoint(a_chunkIndex).x, m_chunkPool.GetChunkEndPoint(a_chunkIndex).x);
    }

    /// <summary>
    /// The clones whose local x lies from a_min to a_max, both included.
    /// </summary>
    public List<Clone> GetAllPrefabClonesBetween(float a_min, float a_max)
    {
        List<Clone> temp_clones = new List<Clone>();
        foreach (Prefab temp_prefab in prefabs)
        {
            temp_clones.AddRange(temp_prefab.clones.FindAll(c => c.gameObject.transform.localPosition.x >= a_min && c.gameObject.transform.localPosition.x <= a_max));
        }

        return temp_clones;
    }

    /// <summary>
    /// Snaps back onto the road the clones whose x lies before its start or past its end.
    /// </summary>
    public void AdjustAllPrefabClonesOutside()
    {
        float temp_start = m_chunkPool.GetChunkStartPoint(0).x;
        float temp_end = m_chunkPool.GetEndPoint().x;
        foreach (Prefab temp_prefab in prefabs)
        {
            foreach (Clone temp_clone in temp_prefab.clones)
            {
                float temp_x = temp_clone.gameObject.transform.localPosition.x;
                if (temp_x < temp_start || temp_x > temp_end)
                {
                    temp_clone.Adjust();
                }
            }
        }
    }
}
