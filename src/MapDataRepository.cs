using UnityEngine;
using System.Linq;

using System;
using System.Collections.Generic;

/// <summary>
/// Scriptable object that contains references to removable level spline and prefab data
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "MapDataRepository", menuName = "Data/MapDataRepository")]
public class MapDataRepository : ScriptableObject
{
    /// <summary>
    /// Rebuilt on every add or remove, so it stays current with m_maps.
    /// </summary>
    private Dictionary<string, MapData> m_cachedMapDictionary;
    [SerializeField]
    private List<MapData> m_maps = new List<MapData>();

    /// <summary>
    /// Gets the map data by ID.
    /// </summary>
    /// <returns>The map data by ID.</returns>
    /// <param name="a_id">The map ID.</param>
    public MapData GetMapDataByID(string a_id)
    {
        if (m_cachedMapDictionary == null)
        {
            CreateCachedMapDictionary();
        }

        if (m_cachedMapDictionary.ContainsKey(a_id))
        {
            return m_cachedMapDictionary[a_id];
        }
        else if (m_cachedMapDictionary.Count > 0)
        {
            return m_cachedMapDictionary.Values.First();
        }

        return null;
    }

    /// <summary>
    /// Gets the maps by environment.
    /// </summary>
    /// <returns>The maps by environment.</returns>
    /// <param name="a_environmentType">A environment type.</param>
    public List<MapData> GetMapsByEnvironment(EnvironmentType a_environmentType)
    {
        List<MapData> maps = new List<MapData>();

        for (int i = 0; i < this.m_maps.Count; i++)
        {
            if (m_maps[i].EnvironmentType == a_environmentType)
            {
                maps.Add(m_maps[i]);
            }
        }

        return maps;
    }

    /// <summary>
    /// Adds the recently created map to the assests.
    /// </summary>
    /// <param name="a_map">A map.</param>
    public void AddMap(MapData a_map)
    {
        m_maps.Add(a_map);
        CreateCachedMapDictionary();
    }

    public void RemoveMap(MapData a_map)
    {
        m_maps.Remove(a_map);
        CreateCachedMapDictionary();
    }

    /// <summary>
    /// Create instances of mapdata when queried.
    /// </summary>
    private void CreateCachedMapDictionary()
    {
        m_cachedMapDictionary = new Dictionary<string, MapData>();
        foreach (MapData mapData in m_maps)
        {
            m_cachedMapDictionary.Add(mapData.ID, mapData);
        }
    }
}
