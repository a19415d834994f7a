/*
 * Non-consumable item type listed under the Grip upgrades editor category.
 */
using System;
    
[Serializable]
public class UpgradeGripNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "Upgrades/Grip";
}
