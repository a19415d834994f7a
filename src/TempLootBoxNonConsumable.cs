/*
 * Non-consumable item type listed under the TempLootBox loot box editor category.
 */
using System;
    
[Serializable]
public class TempLootBoxNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "LootBox/TempLootBox";
}
