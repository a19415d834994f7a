/*
 * Non-consumable item type listed under the Engine upgrades editor category.
 */
using System;
    
[Serializable]
public class UpgradeEngineNonConsumable : GCNonConsumableGameItem
{
    public override string EditorItemTypeName => "Upgrades/Engine";
}
