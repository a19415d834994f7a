using System;
using System.Collections.Generic;

/// <summary>
/// One loot table, read by LootTableDataAsset.ImportData from a box's JSON TextAsset: the items it
/// can give, each picked by its weight, and whether what it gives is behind a rewarded ad.
/// </summary>
[Serializable]
public class LootTable
{
    [Serializable]
    public class LootTableItem
    {
        public string ItemID;
        public int Weight;
    }

    /// <summary>
    /// The items rolled from this table are shown behind an ad and given only when it is watched.
    /// </summary>
    public bool HasAd;

    public List<LootTableItem> Items;
}
