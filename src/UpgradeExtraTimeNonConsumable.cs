/*
 * Non-consumable item type listed under the Extra Time upgrades editor category.
 */
using System;
    
[Serializable]
public class UpgradeExtraTimeNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "Upgrades/Extra Time";
}
