/*
 * Consumable game item type listed under the JumpGlide powerups editor category.
 */
using System;
    
[Serializable]
public class JumpGlideConsumable : GCConsumableGameItem
{
    public override string EditorItemTypeName => "Powerups/JumpGlide";
}
