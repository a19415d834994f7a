/*
 * Consumable game item type listed under the StackFreeze powerups editor category.
 */
using System;
    
[Serializable]
public class StackFreezeConsumable : GCConsumableGameItem
{
    public override string EditorItemTypeName => "Powerups/StackFreeze";
}
