/*
 * Asset listing wheels. GetCosmeticItems maps each wheel to a new CosmeticItem with its ID, Rarity
 * and SpriteName, and GetWheel returns the sprite name of the first wheel whose ID matches, or
 * null when none does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WheelsData : ScriptableObject
{
    public ElveDorGameConfigManager GameConfigManager;

    public List<Wheel> Wheels = new List<Wheel>();

    public void Clone(WheelsData a_data)
    {
        // Assigns the list reference, so both assets share one list afterwards.
        Wheels = a_data.Wheels;
    }

    public List<CosmeticItem> GetCosmeticItems()
    {
        List<CosmeticItem> temp_returnItems = new List<CosmeticItem>();

        foreach (Wheel skin in Wheels)
        {
            CosmeticItem temp_cosmeticItem = new CosmeticItem();
            temp_cosmeticItem.ID = skin.ID;
            temp_cosmeticItem.Rarity = skin.Rarity;
            temp_cosmeticItem.SpriteName = skin.SpriteName;

            temp_returnItems.Add(temp_cosmeticItem);
        }

        return temp_returnItems;
    }

    public string GetWheel(string a_itemID)
    {
        // A linear scan, so with duplicate IDs the earliest entry wins.
        foreach (Wheel wheel in Wheels)
        {
            if (wheel.ID == a_itemID)
            {
                return wheel.SpriteName;
            }
        }
        return null;
    }
}
