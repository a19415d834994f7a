/*
 * Consumable reward whose bundled contents can be rebuilt from a list of game items, storing each
 * item by its ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class RewardConsumable : GCConsumableGameItem
{
    public string Origin;

    public override string EditorItemTypeName => "Items/Reward";

    public void AddBundledItems(List<GCGameItemBase> a_items)
    {
        List<BundledItemData> items = a_items.Select(t => new BundledItemData(t.ID)).ToList();

        // Replaces any existing bundle instead of appending to it, then clears Origin.
        this.m_bundledItemsData = items;
        this.Origin = string.Empty;
    }
}
