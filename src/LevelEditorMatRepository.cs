using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Class fot storing all data needed for environment
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "LevelEditorMatRepository", menuName = "Data/LevelEditorMatRepository")]
public class LevelEditorMatRepository : ScriptableObject
{
    /// <summary>
    /// Container for all <see cref="LevelEditorMatData"/>
    /// </summary>
    [SerializeField]
    private LevelEditorMatData[] m_environmentMaterials;

    /// <summary>
    /// Built on the first lookup and never refreshed afterwards.
    /// </summary>
    private Dictionary<EnvironmentType, LevelEditorMatData> m_cachedEnvironmentsDictionary;

    /// <summary>
    /// Gets the environment by a spesified type.
    /// </summary>
    /// <returns>The environment by type.</returns>
    /// <param name="a_environmentType">A environment type.</param>
    public LevelEditorMatData GetEnvironmentByType(EnvironmentType a_environmentType)
    {

        if (m_cachedEnvironmentsDictionary == null)
        {
            this.CreateCachedEnvironmentDictionary();
        }

        return this.m_cachedEnvironmentsDictionary[a_environmentType];
    }

    /// <summary>
    /// Creates a dictionary of all <see cref="LevelEditorMatData"/> for more quick and safe access
    /// </summary>
    private void CreateCachedEnvironmentDictionary()
    {
        this.m_cachedEnvironmentsDictionary = new Dictionary<EnvironmentType, LevelEditorMatData>();

        foreach (LevelEditorMatData environment in this.m_environmentMaterials)
        {
            // Throws ArgumentException on a duplicate EnvironmentType.
            this.m_cachedEnvironmentsDictionary.Add(environment.EnvironmentType, environment);
        }
    }
}
