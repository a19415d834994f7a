/*
 * ScriptableObject asset that maps booster types to UI sprites. It builds a lookup dictionary from
 * the serialized list on the first request and rebuilds it whenever the cache is null or empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
[CreateAssetMenu(fileName = "BoosterUILibrary", menuName = "Data/BoosterUILibrary")]
public class BoosterUILibrary : ScriptableObject
{
    public List<BoosterUIData> BoosterUIData;

    private Dictionary<BoosterType, BoosterUIData> m_cachedSpritesDictionary;

    public Sprite GetSpriteByType(BoosterType a_boosterType)
    {
        if (m_cachedSpritesDictionary == null || m_cachedSpritesDictionary.Count == 0)
        {
            CreateCachedEnvironmentDictionary();
        }

        // A type missing from the list throws KeyNotFoundException.
        return m_cachedSpritesDictionary[a_boosterType].Sprite;
    }

    private void CreateCachedEnvironmentDictionary()
    {
        m_cachedSpritesDictionary = new Dictionary<BoosterType, BoosterUIData>();
        foreach (BoosterUIData boosterUIData in BoosterUIData)
        {
            // Dictionary.Add throws on a repeated booster type, so each type may appear only once
            // in the list.
            m_cachedSpritesDictionary.Add(boosterUIData.BoosterType, boosterUIData);
        }
    }
}
