/*
 * Non-consumable trail cosmetic whose rarity is always RARE, set in code rather than serialized.
 */
using System;
    
[Serializable]
public class RareTrailNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
    public Rarity Rarity => Rarity.RARE;

    public CosmeticType CosmeticType => CosmeticType.TRAILS;

    public override string EditorItemTypeName => "Trail/Rare";
}
