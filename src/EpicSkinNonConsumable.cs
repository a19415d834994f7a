/*
 * Non-consumable skin cosmetic whose rarity is always EPIC, set in code rather than serialized.
 */
using System;
    
[Serializable]
public class EpicSkinNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
    public Rarity Rarity => Rarity.EPIC;

    public CosmeticType CosmeticType => CosmeticType.SKINS;

    public override string EditorItemTypeName => "Skin/Epic";
}
