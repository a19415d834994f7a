/*
 * Consumable game item type listed under the TurboBoost powerups editor category.
 */
using System;
    
[Serializable]
public class TurboBoostConsumable : GCConsumableGameItem
{
    public override string EditorItemTypeName => "Powerups/TurboBoost";
}
