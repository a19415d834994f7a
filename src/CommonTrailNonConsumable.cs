/*
 * Non-consumable trail cosmetic whose rarity is always COMMON, set in code rather than serialized.
 */
using System;
    
[Serializable]
public class CommonTrailNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{
	public Rarity Rarity => Rarity.COMMON;

	public CosmeticType CosmeticType => CosmeticType.TRAILS;

	public override string EditorItemTypeName => "Trail/Common";
}
