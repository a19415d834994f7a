/*
 * Asset listing toppers. GetCosmeticItems maps each topper to a new CosmeticItem with its ID,
 * Rarity and SpriteName, and GetTopper returns the sprite name of the first topper whose ID
 * matches, or null when none does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ToppersData : ScriptableObject 
{
    public ElveDorGameConfigManager GameConfigManager;
    public List<Topper> Toppers = new List<Topper>();

    public void Clone(ToppersData a_data)
    {
        // Assigns the list reference, so both assets share one list afterwards.
        Toppers = a_data.Toppers;
    }
    public List<CosmeticItem> GetCosmeticItems()
    {

        List<CosmeticItem> temp_returnItems = new List<CosmeticItem>();

        foreach (Topper skin in Toppers)
        {
            CosmeticItem temp_cosmeticItem = new CosmeticItem();
            temp_cosmeticItem.ID = skin.ID;

            temp_cosmeticItem.Rarity = skin.Rarity;
            temp_cosmeticItem.SpriteName = skin.SpriteName;

            temp_returnItems.Add(temp_cosmeticItem);
        }

        return temp_returnItems;
    }

    public string GetTopper(string a_itemID)
    {
        // A linear scan, so with duplicate IDs the earliest entry wins.
        foreach (Topper topper in Toppers)
        {
            if (topper.ID == a_itemID)
            {
                return topper.SpriteName;
            }
        }
        return null;
    }
}
