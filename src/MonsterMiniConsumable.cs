/*
 * Consumable game item type listed under the MonsterMini powerups editor category.
 */
using System;
    
[Serializable]
public class MonsterMiniConsumable : GCConsumableGameItem
{
    public override string EditorItemTypeName => "Powerups/MonsterMini";
}
