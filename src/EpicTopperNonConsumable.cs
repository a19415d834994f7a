/*
 * Non-consumable topper cosmetic whose rarity is always EPIC, set in code rather than serialized.
 */
using System;
    
[Serializable]
public class EpicTopperNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
    public Rarity Rarity => Rarity.EPIC;

    public CosmeticType CosmeticType => CosmeticType.TOPPERS;

    public override string EditorItemTypeName => "Topper/Epic";
}
