/*
 * Non-consumable game item type listed under the NonConsumables editor category.
 */
using System;
    
[Serializable]
public class NonConsumablePurchases : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "NonConsumables";
}
