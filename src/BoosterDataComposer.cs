/*
 * Resolves the consumable game item for one booster type as soon as the object is built. The
 * constructor stores the config service and then switches on the type to one of five compose
 * methods. Each compose method reads that booster's item reference from the game config and looks
 * the item up by its ID in the item config, storing the result in Consumable. Callers read
 * Consumable straight after construction, and a type outside the five cases throws
 * ArgumentOutOfRangeException.
 */
using System;

public class BoosterDataComposer
{
	public GCConsumableGameItem Consumable;
	private readonly GameConfigService m_gameConfigService;

	public BoosterDataComposer (
		BoosterType a_type,
		GameConfigService a_gameConfigService)
	{
		// The service must be assigned before the switch because every compose method reads it.
		m_gameConfigService = a_gameConfigService;
		switch (a_type)
		{
			case BoosterType.TURBO_BOOST:
				ComposeTurboBoost ();
				break;
			case BoosterType.JUMP_GLIDE:
				ComposeJumpGlide ();
				break;
			case BoosterType.MONSTER_MINI:
				ComposeMonsterMini ();
				break;
			case BoosterType.BALLOON_STACK:
				ComposeBalloonStack ();
				break;
			case BoosterType.STACK_FREEZE:
				ComposeStackFreeze();
				break;
			default:
				throw new ArgumentOutOfRangeException ("a_type", a_type, null);
		}
	}

	private void ComposeTurboBoost ()
	{
		var l_turboBoostConsumableReference = m_gameConfigService.GameConfig.TurboBoostConsumable;
		// The config reference supplies only the item ID, and the generic argument fixes which
		// item class is requested for that ID.
		Consumable = m_gameConfigService.GameItemConfig.GetItem<TurboBoostConsumable> (l_turboBoostConsumableReference.m_itemID);
	}
	private void ComposeJumpGlide ()
	{
		var l_jumpGlideConsumableReference = m_gameConfigService.GameConfig.JumpGlideConsumable;
		Consumable = m_gameConfigService.GameItemConfig.GetItem<JumpGlideConsumable> (l_jumpGlideConsumableReference.m_itemID);
	}
	private void ComposeMonsterMini ()
	{
		var l_monsterMiniConsumableReference = m_gameConfigService.GameConfig.MonsterMiniConsumable;
		Consumable = m_gameConfigService.GameItemConfig.GetItem<MonsterMiniConsumable> (l_monsterMiniConsumableReference.m_itemID);
	}
	
	private void ComposeBalloonStack ()
	{
		var l_balloonStackConsumableReference = m_gameConfigService.GameConfig.BalloonStackConsumable;
		Consumable = m_gameConfigService.GameItemConfig.GetItem<BalloonStackConsumable> (l_balloonStackConsumableReference.m_itemID);
	}

	private void ComposeStackFreeze()
	{
		var l_freezeStackReference = m_gameConfigService.GameConfig.StackFreezeConsumable;
		Consumable = m_gameConfigService.GameItemConfig.GetItem<StackFreezeConsumable>(l_freezeStackReference.m_itemID);
	}
}
