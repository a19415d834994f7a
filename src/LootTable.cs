/*
 * A ScriptableObject asset holds a list of loot box tables set in the inspector and, on first
 * read, indexes them by box type in a dictionary. Separately, it parses JSON text into a LootTable
 * and keeps the most recent result as the current table. Two serializable UnityEvent subclasses
 * carry string and int payloads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu(menuName = "Loot Table Data Asset")]
public class LootTableDataAsset : ScriptableObject
{
    public GameItemsConfig m_gameItemConfigReference;
    
    [SerializeField, Header("Loot Tables")]
    private List<LootBoxTableData> LootTables;
    
    private LootTable m_currentTableInstance;
    public LootTable CurrentLootTable => m_currentTableInstance;
    
    private Dictionary<LootBoxType, LootBoxTableData> m_lootBoxTables;
    public Dictionary<LootBoxType, LootBoxTableData> LootBoxTables
    {
        get { 
            // The dictionary is built once, on first read, and later reads reuse it.
            if (m_lootBoxTables == null) CreateLootBoxTables(); 
            return m_lootBoxTables;
        }
    }

    public LootTable ImportData(string a_jsonData)
    {
        // Each import replaces the previously kept table.
        m_currentTableInstance = JsonUtility.FromJson<LootTable>(a_jsonData);
        return m_currentTableInstance;
    }

    private void CreateLootBoxTables()
    {
        m_lootBoxTables = new Dictionary<LootBoxType, LootBoxTableData>();

        foreach (var box in LootTables)
        {
            // Dictionary.Add throws if two entries share the same LootBoxType.
            m_lootBoxTables.Add(box.LootBoxType, box);
        }
    }
    
    [Serializable]
    public struct LootBoxTableData
    {
        public LootBoxType LootBoxType;
        public string LootBoxClosedSpriteName, LootBoxOpenSpriteName;
        public bool HasAd;
        public List<LootBoxTableRolls> LootBoxTableRolls;
    }

    [Serializable]
    public struct LootBoxTableRolls
    {
        public TextAsset LootBoxTableJson;
        public int LootBoxRollAmount;
    }
}

[Serializable]
public class StringEvent : UnityEvent<string>{}

[Serializable]
public class IntEvent : UnityEvent<int>{}
