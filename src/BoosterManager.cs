/*
 * Tracks booster (powerup) state for one run and builds the list offered on the Booster Machine
 * screen. Awake fills per-type maps with defaults and caches durations from balance data.
 * GetBoosterMachineUIItems turns the player's level rewards into UI items, keeping equipped ones
 * and topping up with random picks. It also caches the reward data and the result for
 * UpdateBoosterMachineUIItems and GetActiveBoosterUIItems. During play,
 * InitialiseEquippedBoosterConsumables resets run counters, then SetConsumableItem and
 * SetBoosterActive record what was equipped and used, which StartingPowerupCount and
 * EndPowerupCount compare. Spending gems bundles the active boosters' consumables into a reward
 * item and grants it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class BoosterManager : MonoBehaviour
{
	//================================================================================
	// Properties
	//================================================================================
	
	public bool IsPowerUpActive { get; set; }
	
	//================================================================================
	// Variables
	//================================================================================

	[SerializeField]
	private BoosterUILibrary m_boosterUILibrary;

	[SerializeField]
	private TransactionManager m_transactionManager;

	private BoosterUIDataItemBuilder m_boosterUIItemBuilder;
	
	private GameConfigService     m_gameConfigService;
	private GamePlayerService     m_gamePlayerService;
	private MessageService	      m_messageService;
	
	private Dictionary<BoosterType, float>					m_boosterValueMap; 				// Value used for the in game booster multiplier
	private Dictionary<BoosterType, bool>					m_boosterActiveMap;				// Indicates whether the booster is currently active during gameplay 
	private Dictionary<BoosterType, GCConsumableGameItem>	m_boosterConsumableItemMap; 	// Represents the booster item player has equipped
	private Dictionary<BoosterType, float>					m_boosterDurationMap; 			// Booster Durations

	private List<BoosterUIDataItem>							m_boosterMachineUIItems;		// All BoosterItems to be display in the Booster Machine screen
	/// <summary>
	/// Entries are added by SetBoosterActive(true) and never removed there, so this holds each type
	/// activated at least once since the last InitialiseEquippedBoosterConsumables, with repeats
	/// collapsed.
	/// </summary>
	private HashSet<BoosterType>							m_usedBoosters;	// Powerups used throughout the gameplay

	private LevelupRewardData m_levelupRewardData;	// Data for boosters to be unlocked as player levels up
	
	/// <summary>
	/// Incremented by every SetConsumableItem call, including those from CraftNewBooster, and reset
	/// to zero only in InitialiseEquippedBoosterConsumables.
	/// </summary>
	private int m_startingPowerupCount;						// The amount of powerups player had when the game starts

	//================================================================================
	// Unity Methods
	//================================================================================
	
	private void Awake()
	{
		m_usedBoosters				= new HashSet<BoosterType>();
		m_boosterValueMap 			= new Dictionary<BoosterType, float>();
		m_boosterConsumableItemMap	= new Dictionary<BoosterType, GCConsumableGameItem>();
		m_boosterActiveMap 			= new Dictionary<BoosterType, bool>();
		m_gamePlayerService 		= ServiceLocator.GetService<GamePlayerService>();
		m_gameConfigService 		= ServiceLocator.GetService<GameConfigService>();
		m_messageService 			= ServiceLocator.GetService<MessageService>();
		m_boosterUIItemBuilder  	= new BoosterUIDataItemBuilder(m_gameConfigService);
		
		// Build maps with default entries
		foreach (BoosterType t in System.Enum.GetValues(typeof(BoosterType)))
		{
			// Every defined enum value gets an entry, so GetPowerupValue, IsBoosterActive and
			// GetConsumableItem find a key for each type: 1.0 means no multiplier, nothing is
			// active and no consumable is set.
			m_boosterValueMap.Add(t, 1.0f);
			m_boosterActiveMap.Add(t, false);
			m_boosterConsumableItemMap.Add(t, null);
		}
		
		// Cache durations for booster types
		GameBalanceService gameBalanceService 	= ServiceLocator.GetService<GameBalanceService>();
		GameBalanceData data = gameBalanceService.Data;
		m_boosterDurationMap = new Dictionary<BoosterType, float>();
		// Only these five types get a duration; GetRewardedBoostersUIItems indexes this map for
		// each available booster, so every type it is given must be one of them.
		m_boosterDurationMap.Add(BoosterType.BALLOON_STACK, 	data.BalloonStackDurationSeconds);
		m_boosterDurationMap.Add(BoosterType.JUMP_GLIDE, 		data.JumpDurationSeconds);
		m_boosterDurationMap.Add(BoosterType.MONSTER_MINI, 		data.MonsterMiniDurationSeconds);
		m_boosterDurationMap.Add(BoosterType.STACK_FREEZE, 		data.StackFreezeDurationSeconds);
		m_boosterDurationMap.Add(BoosterType.TURBO_BOOST, 		data.TurboBoostDurationSeconds);
	}
	
	//================================================================================
	// Public Methods
	//================================================================================
	
	public void UpdateBoosterMachineUIItems()
	{
		// Reward data is only known after GetBoosterMachineUIItems has run once; until then there
		// is nothing to rebuild. Calling it again redraws the random unequipped picks.
		if (m_levelupRewardData == null)
		{
			return;
		}
		
		GetBoosterMachineUIItems(m_levelupRewardData);
	}
	
	public void SetBoostersInactive()
	{
		foreach (BoosterType t in System.Enum.GetValues(typeof(BoosterType)))
		{
			// Passing false leaves m_usedBoosters untouched, so turning boosters off does not
			// change EndPowerupCount or WasBoosterUsed.
			SetBoosterActive(t, false);
		}
	}
	
	public List<BoosterUIDataItem> GetActiveBoosterUIItems()
	{
		// Null, rather than an empty list, means the machine list has never been built.
		if (m_boosterMachineUIItems == null)
			return null;
		
		List<BoosterUIDataItem> activeBoosters = new List<BoosterUIDataItem>();
		
		foreach (BoosterUIDataItem item in m_boosterMachineUIItems)
		{
			if (item.IsEquipped)
				activeBoosters.Add(item);
		}
		
		return activeBoosters;
	}
	
	public void CraftNewBooster(GameItemsConfig a_gameItemConfig, BoosterUIDataItem a_boosterUIDataItem)
	{
		// Value and consumable are recorded before one unit is purchased; SetConsumableItem here
		// also raises the starting powerup count by one.
		SetBoosterValue(a_boosterUIDataItem.Type, a_boosterUIDataItem.Consumable.Value);
		SetConsumableItem(a_boosterUIDataItem.Type, a_boosterUIDataItem.Consumable.Item);
		a_gameItemConfig.PurchaseConsumableItem(a_boosterUIDataItem.Consumable.Item, null, 1, true);
	}
	
	public void InitialiseEquippedBoosterConsumables(List<BoosterUIDataItem> a_equippedUIDataItems)
	{
		// Resets run tracking; each SetConsumableItem call below then adds one, so with three
		// equipped items StartingPowerupCount becomes 3.
		m_usedBoosters.Clear(); 
		m_startingPowerupCount = 0;
		
		foreach (BoosterUIDataItem item in a_equippedUIDataItems)
		{
			SetConsumableItem(item.Type, item.Consumable.Item);
		}	
	}

	public List<BoosterUIDataItem> GetBoosterMachineUIItems(LevelupRewardData a_levelupRewardData)
	{
		m_levelupRewardData 							= a_levelupRewardData;
		
		List<BoosterUIDataItem> rewardedBoosters 		= GetRewardedBoostersUIItems(a_levelupRewardData);
		List<BoosterUIDataItem> equippedBoosterUIItems 	= GetEquippedBoosterUIItems(rewardedBoosters);
		
		// The available boosters are fetched again here, separately from
		// GetRewardedBoostersUIItems, only to size the list.
		List<BoosterLevelReward> availablebooster 		= a_levelupRewardData.GetAvailableBoosters(m_gamePlayerService.GetPlayerLevel());
		
		// Caps the list size at the constant. For example, with a cap of 3 and five available
		// boosters the size is 3; with two available it is 2.
		int boostersUnlockableAmount                    = availablebooster.Count >= GameConstants.AMOUNT_OF_BOOSTERS_UNLOCKABLE
																	? GameConstants.AMOUNT_OF_BOOSTERS_UNLOCKABLE
																	: availablebooster.Count;
		
		// Equipped items are kept and the remaining slots are filled with random rewarded items.
		List<BoosterUIDataItem> boosters 				= GetBoostersTotalAmount(equippedBoosterUIItems, rewardedBoosters, boostersUnlockableAmount);
		
		m_boosterMachineUIItems 						= boosters;
		
		return boosters;
	}
	
	public List<BoosterUIDataItem> GetEquippedBoosterUIItems(List<BoosterUIDataItem> a_boosterList)
	{
		List<BoosterUIDataItem> equippedItems = a_boosterList.Where(booster => booster.IsEquipped).ToList();
		
		return equippedItems;
	}
	
	public List<BoosterUIDataItem> GetUnequippedBoosterUIItems(List<BoosterUIDataItem> a_boosterList)
	{
		List<BoosterUIDataItem> unequippedItems = a_boosterList.Where(booster => !booster.IsEquipped).ToList();
		
		return unequippedItems;
	}
	
	public List<BoosterUIDataItem> GetUsedBoosterUIItems(List<BoosterUIDataItem> a_boosterList)
	{
		// Membership is by type, so every list entry of a used type is returned.
		List<BoosterUIDataItem> usedItems = a_boosterList.Where(booster => m_usedBoosters.Contains(booster.Type)).ToList();

		return usedItems;
	}
	
	public void SetBoosterValue(BoosterType a_type, float a_value)
	{
		m_boosterValueMap[a_type] = a_value;
	}
	
	public float GetPowerupValue(BoosterType a_type)
	{
		return m_boosterValueMap[a_type];
	}
	
	public void SetConsumableItem(BoosterType a_type, GCConsumableGameItem a_item)
	{
		m_boosterConsumableItemMap[a_type] = a_item;
		// Counts calls, not distinct types: setting the same type twice adds two.
		m_startingPowerupCount++;
	}
	
	public GCConsumableGameItem GetConsumableItem(BoosterType a_type)
	{
		return m_boosterConsumableItemMap[a_type];
	}
	
	public void	SetBoosterActive(BoosterType a_type, bool a_value)
	{
		m_boosterActiveMap[a_type] = a_value;
		
		if (a_value)
		{
			// The HashSet ignores repeats, so reactivating a type still counts once.
			m_usedBoosters.Add(a_type);
		}
	}
	
	public bool	IsBoosterActive(BoosterType a_type)
	{
		return m_boosterActiveMap[a_type];
	}
	
	public int StartingPowerupCount()
	{
		return m_startingPowerupCount;
	}
	
	public int EndPowerupCount()
	{
		// Example: three consumables set at start and two distinct types activated gives 3 - 2 = 1
		// left.
		return StartingPowerupCount() - m_usedBoosters.Count;
	}
	
	public int NumberOfActivePowerups()
	{
		// Counts entries currently true, which can be fewer than m_usedBoosters since deactivation
		// only clears this map.
		return m_boosterActiveMap.Count(powerup => powerup.Value == true);
	}
	
	public bool PurchaseSaveBoostersCurrency<T>(GameConfigService a_gameConfigService, int a_amountOfGemsToSpend) where T : BeanConsumableGameItem
	{	
		// Only GemConsumable is accepted; for any other T the && stops before spending and false
		// is returned. Spending must succeed before the sound plays and the boosters are saved.
		if (typeof(GemConsumable) == typeof(T) && m_transactionManager.SpendAmountOfItem<GemConsumable>(a_amountOfGemsToSpend, Origin.SAVE_BOOSTER))
		{
			m_messageService.Send("SFX_PLAY_PURCHASE");
			SaveBoosters(a_gameConfigService);
			return true;
		}
		
		return false;
	}
	
	public List<BoosterType> GetActiveBoosters()
	{
		List<BoosterType> activeBoosters = new List<BoosterType>();
		
		foreach (KeyValuePair<BoosterType, bool> item in m_boosterActiveMap)
		{
			if (item.Value)
				activeBoosters.Add(item.Key);
		}
		
		return activeBoosters;
	}
	
	public bool WasBoosterUsed(BoosterType a_boosterType)
	{
		
		return m_usedBoosters.Contains(a_boosterType);	
	}
	
	//================================================================================
	// Private Methods
	//================================================================================
	
	private void SaveBoosters(GameConfigService a_gameConfigService)
	{
		// Get active boosters
		List<GCGameItemBase> powerupItemsToBundle = new List<GCGameItemBase>();
		// Active types are collected in enum order; the consumable added is whatever the map
		// holds, null if none was set for that type.
		foreach (BoosterType t in System.Enum.GetValues(typeof(BoosterType)))
		{
			if (IsBoosterActive(t))
			{
				powerupItemsToBundle.Add(GetConsumableItem(t));
			}	
		}
		
		// Rebuild reward item
		if (powerupItemsToBundle.Count > 0)
		{
			// The bundle item is looked up by its configured id and cast with as; the active
			// consumables are added to it and one unit is granted. Nothing is granted when no
			// booster is active.
			RewardConsumable reward = a_gameConfigService.GameItemConfig.GetItemData(a_gameConfigService.GameConfig.PowerupRewardBundleItem.m_itemID) as RewardConsumable;  	
			reward.AddBundledItems(powerupItemsToBundle);
			a_gameConfigService.GameItemConfig.PurchaseConsumableItem(reward, null, 1, true);
		}
	}

	private List<BoosterUIDataItem> GetBoostersTotalAmount(List<BoosterUIDataItem> a_equippedBoosterUIItems, List<BoosterUIDataItem> a_rewardedBoosterUIItems, int a_boostersUnlockableAmount)
	{
		var combinedBoosterItems = new List<BoosterUIDataItem>(a_equippedBoosterUIItems);
		
		// Slots left after equipped items; if equipped items already reach or exceed the cap this
		// is zero or negative and no random picks are added.
		var amountOfBoosters = (a_boostersUnlockableAmount - a_equippedBoosterUIItems.Count);
		
		for(int i = 0; i < amountOfBoosters; i++)
		{
			var boosterUIDataItem = GetRandomBooster(a_rewardedBoosterUIItems);
			// Redraws until the pick is not already in the list. Equipped items are the same
			// instances as in the rewarded list, so Contains finds them; the rewarded list needs
			// enough distinct items left to fill the slots.
			while (combinedBoosterItems.Contains(boosterUIDataItem))
				boosterUIDataItem = GetRandomBooster(a_rewardedBoosterUIItems);
			
			combinedBoosterItems.Add(boosterUIDataItem);
		}
		
		return combinedBoosterItems;
	}
	
	private BoosterUIDataItem GetRandomBooster(List<BoosterUIDataItem> a_boosterList)
	{
		// The int overload of Random.Range excludes the upper bound, so the index stays within 0
		// to Count - 1.
		BoosterUIDataItem boosterUIDataItem = a_boosterList[Random.Range(0, a_boosterList.Count)];
		return boosterUIDataItem;
	}
	
	public List<BoosterUIDataItem> GetRewardedBoostersUIItems(LevelupRewardData a_levelupRewardData)
	{
		// Get available boosters
		List<BoosterLevelReward> availableBoosters = a_levelupRewardData.GetAvailableBoosters(m_gamePlayerService.GetPlayerLevel());
		// One UI item is built per available booster, using the duration cached in Awake for its
		// type.
		List<BoosterUIDataItem> boosterUIItems = new List<BoosterUIDataItem>();

		foreach (BoosterLevelReward item in availableBoosters)
		{
			// Get booster duration
			float duration = m_boosterDurationMap[item.BoosterType];
			
			// Add booster to list
			BoosterUIDataItem boosterUIDataItem = m_boosterUIItemBuilder.GetBoosterUiItem(item.BoosterType, m_boosterUILibrary, duration);
			
			boosterUIItems.Add(boosterUIDataItem);
		}
		
		return boosterUIItems;
	}
}
