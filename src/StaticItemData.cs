using System;
using System.Collections.Generic;

/// <summary>
/// Fixed item data the user's items are seeded from: the quantity of each consumable type a new
/// player starts with.
/// </summary>
[Serializable]
public class StaticItemData
{
    [Serializable]
    public class ConsumableItemData
    {
        /// <summary>
        /// The consumable's type name, as GCGameItemBase.ItemType gives it (e.g. "GoldConsumable").
        /// </summary>
        public string TypeName;
        public int StartingUserQuantity;
    }

    public List<ConsumableItemData> ConsumableItemDatasList = new List<ConsumableItemData>();
}
