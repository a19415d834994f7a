/*
 * Consumable loot box item whose serialized Type field selects its LootBoxType.
 */
using System;
using UnityEngine;

[Serializable]
public class LootBoxConsumable : GCConsumableGameItem
{
    public LootBoxType Type;

    public override string EditorItemTypeName => "LootBox/LootBox";
}
