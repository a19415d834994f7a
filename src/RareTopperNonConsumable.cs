/*
 * Non-consumable topper cosmetic whose rarity is always RARE, set in code rather than serialized.
 */
using System;
    
[Serializable]
public class RareTopperNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
    public Rarity Rarity => Rarity.RARE;

    public CosmeticType CosmeticType => CosmeticType.TOPPERS;

    public override string EditorItemTypeName => "Topper/Rare";
}
