/*
 * Non-consumable item type listed under the Bonus Gold upgrades editor category.
 */
using System;
    
[Serializable]
public class UpgradeBonusGoldNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "Upgrades/Bonus Gold";
}
