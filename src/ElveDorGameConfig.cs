/*
 * Holds the serializable game configuration as item and shop references edited in the Unity
 * inspector. ElveDorGameConfig extends GCConfigBase with default cosmetics, currencies, upgrade
 * tokens, powerups, tutorial steps, loot, shop catalogues, rewards, social rewards and
 * non-consumables. Several smaller serializable classes declared below are nested into it, so
 * related references appear as foldout groups in the inspector. It holds data only; the Header and
 * Space attributes change inspector layout, not runtime behaviour.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ElveDorGameConfig : GCConfigBase {

	[Header ("Default Items")]
	[Space (10)]
	public GCGameItemReference DefaultSkin;
	public GCGameItemReference DefaultWheel;
	public GCGameItemReference DefaultTrail;
	public GCGameItemReference DefaultTopper;

    [Space(5)]
    public GCGameItemReference FirstTimeGameItemBundle;

	[Space (10)]
	[Header ("Currentcy Items")]
	public GCGameItemReference Gold;
	public GCGameItemReference Gem;

	public GCGameItemReference LostPackage;
	public GCGameItemReference SpecialPackage;

	[Header ("Vehicle Upgrade Tokens")]
	[Space (10)]
	public GCGameItemReference TokenEngine;
	public GCGameItemReference TokenSuspension;
	public GCGameItemReference TokenGrip;
	public GCGameItemReference TokenHandling;

	[Space (10)]
	[Header ("Level Items")]
	public LevelItems Areas;

	[Header ("Powerup Consumable Items")]
	[Space (10)]
	public GCGameItemReference TurboBoostConsumable;
	public GCGameItemReference JumpGlideConsumable;
	public GCGameItemReference MonsterMiniConsumable;
	public GCGameItemReference BalloonStackConsumable;
    public GCGameItemReference StackFreezeConsumable;
    public GCGameItemReference BoosterMachineConsumable;
    public GCGameItemReference BoosterTokenConsumable;

	[Space (10)]
	[Header ("Tutorial Items")]
	public TutorialItems TutorialItems;

	[Space (10)]
	[Header ("Loot Items")]
	public LootTypeItems LootTypeItems;

	[Header ("Lost Package Slot Item")]
	[Space (10)]
	public GCGameItemReference LostPackageSlot;

	[Header ("Shop Items")]
	[Space (10)]
	public GCShopConfigReference OfferItems;
	public GCShopConfigReference NonConsumableItems;
	public GCShopConfigReference GemItems;
	public GCShopConfigReference CoinItems;
	public GCShopConfigReference LootItems;
    public GCShopConfigReference OrderBoardSlotItems;

	/// <summary>
	/// These bundles sit under the Shop Items header but are single item references, not shop
	/// configurations.
	/// </summary>
	public GCGameItemReference StarterBundle;
	public GCGameItemReference SpenderBundle;
	public GCGameItemReference VIPBundle;

    [Space(5)]
    public GCGameItemReference RemoveAdsItem;

    [Space(10)]
	[Header ("Reward Items")]
	public GCGameItemReference PowerupRewardBundleItem;
	public GCGameItemReference LevelupRewardBundleItem;
    public GCGameItemReference LootRewardBundleItem;

	[Header ("Social Items")]
	[Space (10)]
	public SocialItems SocialItems;

	[Space (10)]
	public NonConsumableItems NonConsumables;

}

/// <summary>
/// Five level references, the same count as GameConstants.LEVELS_AMOUNT and as the
/// SEGMENT_ENVIRONMENT values.
/// </summary>
[Serializable]
public class LevelItems {

	public GCGameItemReference CityLevelItem;
	public GCGameItemReference CountryLevelItem;
	public GCGameItemReference MountainLevelItem;
	public GCGameItemReference DesertLevelItem;
	public GCGameItemReference JungleLevelItem;

}

/// <summary>
/// References for individual tutorial steps, kept as a nested group inside the config.
/// </summary>
[Serializable]
public class TutorialItems {

	public GCGameItemReference StoryRun;
	public GCGameItemReference OrderBoardTip;
	public GCGameItemReference OrderDelivery;
	public GCGameItemReference OrderSpecial;
    public GCGameItemReference SpecialCleared;
	public GCGameItemReference LevelUp;
	public GCGameItemReference SecondSpecial;
    public GCGameItemReference BoosterMachine;

}

/// <summary>
/// One reference per loot box kind, including two separate tutorial boxes.
/// </summary>
[Serializable]
public class LootTypeItems {

    public GCGameItemReference FreeBox;
	public GCGameItemReference LostBox;
    public GCGameItemReference SpecialDelivery;
	public GCGameItemReference MechanicsToolbox;
	public GCGameItemReference DecoratorsToolbox;
	public GCGameItemReference PileOfBoxes;
	public GCGameItemReference StackOfBoxes;
	public GCGameItemReference MountainOfBoxes;
	public GCGameItemReference TutorialBox;
	public GCGameItemReference TutorialBox2;
	public GCGameItemReference GoldBox;

}

/// <summary>
/// Reward items for the social actions and the newsletter sign-up.
/// </summary>
[Serializable]
public class SocialItems {

    public GCGameItemReference FBConnectReward;
    public GCGameItemReference FBLikeReward;
    public GCGameItemReference NewsletterSignUpReward;

}

/// <summary>
/// Non-consumable purchases; VipStateCommand reads VipPass.m_itemID from here to test VIP
/// ownership.
/// </summary>
[Serializable]
public class NonConsumableItems {

	public GCGameItemReference RemoveAds;
    public GCGameItemReference VipPass;
    public GCGameItemReference RestoredPurchase;

}
