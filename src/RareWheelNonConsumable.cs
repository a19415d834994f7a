/*
 * Non-consumable wheel cosmetic whose rarity is always RARE, set in code rather than serialized.
 */
using System;
    
[Serializable]
public class RareWheelNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
    public Rarity Rarity => Rarity.RARE;

    public CosmeticType CosmeticType => CosmeticType.WHEELS;

    public override string EditorItemTypeName => "Wheel/Rare";
}
