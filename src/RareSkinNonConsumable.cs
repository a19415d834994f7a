/*
 * Non-consumable skin cosmetic whose rarity is always RARE, set in code rather than serialized.
 */
using System;
    
[Serializable]
public class RareSkinNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
    public Rarity Rarity => Rarity.RARE;

    public CosmeticType CosmeticType => CosmeticType.SKINS;

    public override string EditorItemTypeName => "Skin/Rare";
}
