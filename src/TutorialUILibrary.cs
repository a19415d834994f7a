/*
 * Asset mapping environment types to UI data. It returns an environment's stamp sprite through a
 * dictionary built from the list when the dictionary is missing or empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "TutorialUILibrary", menuName = "Data/TutorialUILibrary")]
public class TutorialUILibrary : ScriptableObject
{
    public List<EnvironmentUIData> m_environmentData;

    private Dictionary<EnvironmentType, EnvironmentUIData> m_cachedEnvironmentDictionary;


    public Sprite GetStampSpriteByEnvironment(EnvironmentType a_environmentType)
    {
        // The Count check means an empty source list is scanned again on every call.
        if (m_cachedEnvironmentDictionary == null || m_cachedEnvironmentDictionary.Count == 0)
        {
            CreateCachedEnvironmentDictionary();
        }

        // An environment with no entry throws KeyNotFoundException.
        return m_cachedEnvironmentDictionary[a_environmentType].Stamp;
    }

    private void CreateCachedEnvironmentDictionary()
    {
        m_cachedEnvironmentDictionary = new Dictionary<EnvironmentType, EnvironmentUIData>();

        foreach (var enviromentData in m_environmentData)
        {
            // Two entries for the same environment type make Add throw.
            m_cachedEnvironmentDictionary.Add(enviromentData.EnvironmentType, enviromentData);
        }
    }
}
