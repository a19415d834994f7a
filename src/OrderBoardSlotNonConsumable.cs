/*
 * Non-consumable item type listed under the OrderBoardSlot editor category.
 */
using System;
    
[Serializable]
public class OrderBoardSlotNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "OrderBoard/OrderBoardSlot";
}
