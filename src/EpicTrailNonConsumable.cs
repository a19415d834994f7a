/*
 * Non-consumable trail cosmetic whose rarity is always EPIC, set in code rather than serialized.
 */
using System;
    
[Serializable]
public class EpicTrailNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
    public Rarity Rarity => Rarity.EPIC;

    public CosmeticType CosmeticType => CosmeticType.TRAILS;

    public override string EditorItemTypeName => "Trail/Epic";
}
