/*
 * Asset listing trails. GetCosmeticItems maps each trail to a new CosmeticItem with its ID, Rarity
 * and SpriteName, and GetTrail returns the prefab of the first trail whose ID matches, or null
 * when none does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TrailsData : ScriptableObject 
{
    public ElveDorGameConfigManager GameConfigManager;
    public List<Trail> Trails = new List<Trail>();

    public void Clone(TrailsData a_data)
    {
        // Assigns the list reference, so both assets share one list afterwards.
        Trails = a_data.Trails;
    }
    
                                                    
    public List<CosmeticItem> GetCosmeticItems()
    {
        List<CosmeticItem> temp_returnItems = new List<CosmeticItem>();

        foreach (Trail skin in Trails)
        {
            CosmeticItem temp_cosmeticItem = new CosmeticItem();
            temp_cosmeticItem.ID = skin.ID;

            temp_cosmeticItem.Rarity = skin.Rarity;
            temp_cosmeticItem.SpriteName = skin.SpriteName;

            temp_returnItems.Add(temp_cosmeticItem);
        }

        return temp_returnItems;
    }

    public GameObject GetTrail(string a_itemID)
    {
        // A linear scan, so with duplicate IDs the earliest entry wins.
        foreach (Trail trail in Trails)
        {
            if (trail.ID == a_itemID)
            {
                return trail.Prefab;
            }
        }
        return null;
    }
}
