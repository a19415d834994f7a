/*
 * Asset holding a list of skins and a selected skin index. GetCosmeticItems maps each skin to a
 * new CosmeticItem carrying its ID, Rarity and SpriteName.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SkinsData : ScriptableObject
{
    public List<Skin> Skins = new List<Skin>();
    public int SelectedSkin;

    public void Clone(SkinsData a_data)
    {
        // Only the list reference is assigned, so both assets then share one list; SelectedSkin is
        // not copied.
        Skins = a_data.Skins;
    }

    public List<CosmeticItem> GetCosmeticItems()
    {
        List<CosmeticItem> temp_returnItems = new List<CosmeticItem>();

        foreach (Skin skin in Skins)
        {
            CosmeticItem temp_cosmeticItem = new CosmeticItem();
            temp_cosmeticItem.ID = skin.ID;

            temp_cosmeticItem.Rarity = skin.Rarity;
            temp_cosmeticItem.SpriteName = skin.SpriteName;

            temp_returnItems.Add(temp_cosmeticItem);
        }

        return temp_returnItems;
    }
}
