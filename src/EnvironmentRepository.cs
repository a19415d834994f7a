using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Class fot storing all data needed for environment
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "EnvironmentRepository", menuName = "Data/EnvironmentRepository")]
public class EnvironmentRepository : ScriptableObject
{
    /// <summary>
    /// Container for all <see cref="EnvironmentData"/>
    /// </summary>
    [SerializeField]
    private EnvironmentData[] m_environments;

    /// <summary>
    /// Built lazily on first lookup and never rebuilt, so changes to m_environments after that are
    /// not seen.
    /// </summary>
    private Dictionary<EnvironmentType, EnvironmentData> m_cachedEnvironmentsDictionary;

    /// <summary>
    /// Gets the environment by a spesified type.
    /// </summary>
    /// <returns>The environment by type.</returns>
    /// <param name="a_environmentType">A environment type.</param>
    public EnvironmentData GetEnvironmentByType(EnvironmentType a_environmentType)
    {

        if (m_cachedEnvironmentsDictionary == null)
        {
            this.CreateCachedEnvironmentDictionary();
        }

        return this.m_cachedEnvironmentsDictionary[a_environmentType];
    }

    /// <summary>
    /// Gets the array of all available environments
    /// </summary>
    /// <returns>The environment names.</returns>
    public string[] GetEnvironmentNames()
    {
        string[] names = new string[m_environments.Length];
        for (int i = 0; i < m_environments.Length; i++)
        {
            names[i] = m_environments[i].EnvironmentType.ToString();
        }
        return names;
    }

    /// <summary>
    /// Creates a dictionary of all <see cref="EnvironmentData"/> for more quick and safe access
    /// </summary>
    private void CreateCachedEnvironmentDictionary()
    {
        this.m_cachedEnvironmentsDictionary = new Dictionary<EnvironmentType, EnvironmentData>();

        foreach (EnvironmentData environment in this.m_environments)
        {
            // Throws ArgumentException if two entries share an EnvironmentType, and
            // NullReferenceException on an empty array slot.
            this.m_cachedEnvironmentsDictionary.Add(environment.EnvironmentType, environment);
        }
    }

}
