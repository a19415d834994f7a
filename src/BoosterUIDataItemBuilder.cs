/*
 * Builds the UI data for one booster. GetBoosterUiItem creates a BoosterDataComposer to fetch the
 * consumable item and asks GetBoosterConsumableOwned whether the player holds any of it. It then
 * copies the type, library sprite, caller-supplied duration and the item's Value into a new
 * BoosterUIDataItem. The owned check switches over the same five booster types as the composer, so
 * a new type needs a case in both places or it throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class BoosterUIDataItemBuilder
{
	private readonly GameConfigService m_gameConfigService;

	public BoosterUIDataItemBuilder (
		GameConfigService a_configService)
	{
		m_gameConfigService = a_configService;
	}

	public BoosterUIDataItem GetBoosterUiItem (
		BoosterType a_type,
		BoosterUILibrary a_boosterUILibrary,
		float a_duration)
	{
		// The composer throws for an unsupported type before any UI data is built.
		var l_composer = new BoosterDataComposer(a_type, m_gameConfigService);
		var l_consumableGameItem = l_composer.Consumable;
		// IsEquipped is set from this ownership count alone, not from any equip state.
		var l_boosterConsumableOwned = GetBoosterConsumableOwned(a_type);
		// The consumable's Value is what the UI shows as the booster's current level.
		var l_boosterCurrentLevel = l_consumableGameItem.Value;
		var l_boosterUIDataItem = new BoosterUIDataItem
		{
			Type = a_type,
			IsEquipped = l_boosterConsumableOwned,
			Sprite = a_boosterUILibrary.GetSpriteByType (a_type),
			Duration = a_duration,
			Consumable = new BoosterUIItemConsumable
			{
				Item = l_consumableGameItem,
				Value = l_boosterCurrentLevel
			}
		};
		return l_boosterUIDataItem;
	}

	private bool GetBoosterConsumableOwned (BoosterType a_type)
	{
		int l_numConsumableUpgradeOwned;
		switch (a_type)
		{
			case BoosterType.TURBO_BOOST:
				l_numConsumableUpgradeOwned =
					m_gameConfigService.GameItemConfig.GetNumConsumableOwned<TurboBoostConsumable> ();
				break;
			case BoosterType.JUMP_GLIDE:
				l_numConsumableUpgradeOwned =
					m_gameConfigService.GameItemConfig.GetNumConsumableOwned<JumpGlideConsumable> ();
				break;
			case BoosterType.MONSTER_MINI:
				l_numConsumableUpgradeOwned =
					m_gameConfigService.GameItemConfig.GetNumConsumableOwned<MonsterMiniConsumable> ();
				break;
			case BoosterType.BALLOON_STACK:
				l_numConsumableUpgradeOwned =
					m_gameConfigService.GameItemConfig.GetNumConsumableOwned<BalloonStackConsumable> ();
				break;
					case BoosterType.STACK_FREEZE:
					l_numConsumableUpgradeOwned =
						m_gameConfigService.GameItemConfig.GetNumConsumableOwned<StackFreezeConsumable>();
					break;
			default:
				throw new ArgumentOutOfRangeException ("a_type", a_type, null);
		}
		// A count of 0 gives false and any positive count, such as 3, gives true.
		return l_numConsumableUpgradeOwned > 0;
	}

	private static int GetOwnedUpgradeCount (
		List<GCNonConsumableGameItem> a_items,
		GameItemsConfig a_gameItemsConfig)
	{
		// IsItemOwned is passed as the predicate, so the result counts only the items for which it
		// returns true, and an empty list gives 0.
		var l_ownedUpgradeCount = a_items.Count (a_gameItemsConfig.IsItemOwned);
		return l_ownedUpgradeCount;
	}

}
