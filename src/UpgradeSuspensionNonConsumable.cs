/*
 * Non-consumable item type listed under the Suspension upgrades editor category.
 */
using System;
    
[Serializable]
public class UpgradeSuspensionNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "Upgrades/Suspension";
}
