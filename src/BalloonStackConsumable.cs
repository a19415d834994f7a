/*
 * Consumable game item type listed under the BalloonStack powerups editor category.
 */
using System;
    
[Serializable]
public class BalloonStackConsumable : GCConsumableGameItem
{
    public override string EditorItemTypeName => "Powerups/BalloonStack";
}
