/*
 * Non-consumable item type listed under the Stack Freeze upgrades editor category.
 */
using System;
    
[Serializable]
public class UpgradeStackFreezeNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "Upgrades/Stack Freeze";
}
