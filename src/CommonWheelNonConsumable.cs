using System;
#if UNITY_5_3_OR_NEWER
using UnityEngine;
#else
using UnityEngine;
#endif

[Serializable]
public class CommonWheelNonConsumable : GCNonConsumableGameItem, IRarityItem, ICosmeticItem
{	
	public Rarity Rarity => Rarity.COMMON;

	public CosmeticType CosmeticType => CosmeticType.WHEELS;

	public override string EditorItemTypeName => "Wheel/Common";
}
