/*
 * Stores character entries in a Unity asset and finds one by its Name through a dictionary built
 * on the first lookup, keyed by Name rather than ID.
 */
using UnityEngine;
using I2.Loc;

using System;
using System.Collections.Generic;

/// <summary>
/// Character. Held in <see cref="CharacterData"/>.
/// </summary>
[Serializable]
public class Character
{
    public string ID;
    public string Name;
    public Sprite Sprite;
    public string SpriteName;
    public Sprite HouseSprite;
    public string HouseSpriteName;
    public Sprite PinSprite;
    public string PinSpriteName;
}

/// <summary>
/// Scriptable object that contains information about characters for unlocking in game and drawing their scripts
/// </summary>
[Serializable]
[CreateAssetMenu(fileName = "CharacterData", menuName = "Data/Characters")]
public class CharacterData : ScriptableObject
{
    [Header("Characters")]
    public List<Character> Characters;
    private Dictionary<string, Character> m_cachedCharacterDictionary;

    public Character GetCharacterByName(string a_name)
    {
        if (m_cachedCharacterDictionary == null || m_cachedCharacterDictionary.Count == 0)
        {
            CreateCachedMapDictionary();
        }

        // The cache is rebuilt whenever it is null or empty, so an empty Characters list rebuilds
        // it on every call; a name with no entry throws KeyNotFoundException.
        return m_cachedCharacterDictionary[a_name];
    }

    private void CreateCachedMapDictionary()
    {
        m_cachedCharacterDictionary = new Dictionary<string, Character>();
        foreach (Character character in Characters)
        {
            // Add throws ArgumentException if two characters share a Name.
            m_cachedCharacterDictionary.Add(character.Name, character);
        }
    }
}
