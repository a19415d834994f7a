/*
 * Non-consumable item type listed under the LootBoxSlot loot box editor category.
 */
using System;

[Serializable]
public class LootBoxSlot : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "LootBox/LootBoxSlot";
}
