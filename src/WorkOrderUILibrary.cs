/*
 * Asset mapping each environment type to its UI data, with getters for the stamp, request card,
 * golden request card and display string, plus a timer background sprite and its name. All four
 * getters share one dictionary that is built from the list whenever it is missing or empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[CreateAssetMenu(fileName = "WorkOrderUILibrary", menuName = "Data/WorkOrderUILibrary")]
public class WorkOrderUILibrary : ScriptableObject
{
    public Sprite TimerBackgroundSprite;
    public string TimerBackgroundSpriteName;
    public List<EnvironmentUIData> m_environmentData;

    private Dictionary<EnvironmentType, EnvironmentUIData> m_cachedEnvironmentDictionary;

    public Sprite GetStampSpriteByEnvironment(EnvironmentType a_environmentType)
    {
        // Each getter repeats this check, so the first getter called builds the dictionary; an
        // empty source list is scanned again on every call.
        if (m_cachedEnvironmentDictionary == null || m_cachedEnvironmentDictionary.Count == 0)
        {
            CreateCachedEnvironmentDictionary();
        }

        // An environment with no entry throws KeyNotFoundException; the other three getters behave
        // the same way.
        return m_cachedEnvironmentDictionary[a_environmentType].Stamp;
    }

    public Sprite GetRequestCardSpriteByEnvironment(EnvironmentType a_environmentType)
    {
        if (m_cachedEnvironmentDictionary == null || m_cachedEnvironmentDictionary.Count == 0)
        {
            CreateCachedEnvironmentDictionary();
        }

        return m_cachedEnvironmentDictionary[a_environmentType].RequestCard;
    }

    public Sprite GetGoldenRequestCardSpriteByEnvironment(EnvironmentType a_environmentType)
    {
        if (m_cachedEnvironmentDictionary == null || m_cachedEnvironmentDictionary.Count == 0)
        {
            CreateCachedEnvironmentDictionary();
        }

        return m_cachedEnvironmentDictionary[a_environmentType].GoldenRequestCard;
    }

    public String GetEnvironmentStringByEnvironment(EnvironmentType a_environmentType)
    {
        if (m_cachedEnvironmentDictionary == null || m_cachedEnvironmentDictionary.Count == 0)
        {
            CreateCachedEnvironmentDictionary();
        }

        return m_cachedEnvironmentDictionary[a_environmentType].EnvironmentString;
    }

    private void CreateCachedEnvironmentDictionary()
    {
        m_cachedEnvironmentDictionary = new Dictionary<EnvironmentType, EnvironmentUIData>();

        foreach (var enviromentData in m_environmentData)
        {
            // Two entries for the same environment type make Add throw while the dictionary is
            // being built.
            m_cachedEnvironmentDictionary.Add(enviromentData.EnvironmentType, enviromentData);
        }
    }
}
