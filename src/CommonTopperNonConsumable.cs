/*
 * Non-consumable topper cosmetic whose rarity is always COMMON, set in code rather than
 * serialized.
 */
using System;
    
[Serializable]
public class CommonTopperNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
	public Rarity Rarity => Rarity.COMMON;

	public CosmeticType CosmeticType => CosmeticType.TOPPERS;

	public override string EditorItemTypeName => "Topper/Common";
}
