/*
 * Non-consumable item type listed under the Handling upgrades editor category.
 */
using System;
    
[Serializable]
public class UpgradeHandlingNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "Upgrades/Handling";
}
