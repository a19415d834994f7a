/*
 * Non-consumable skin cosmetic whose rarity is always COMMON, set in code rather than serialized.
 */
using System;
    
[Serializable]
public class CommonSkinNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
	public Rarity Rarity => Rarity.COMMON;

	public CosmeticType CosmeticType => CosmeticType.SKINS;

	public override string EditorItemTypeName => "Skin/Common";
}
