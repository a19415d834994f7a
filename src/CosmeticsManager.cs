/*
 * Tracks the equipped skin, topper, wheel and trail, packs their sprites into a vehicle atlas and
 * broadcasts the result through the message service. Start, and any later GenerateVehicleAtlas
 * call made after an equip, feeds the equipped sprites plus three fixed repository sprites to the
 * packer. The packer's completion callback reads them back by key and sends SET_COSMETICS.
 * SetVehicleCosmetics swaps the equipped item in one category, marks the atlas stale and sends an
 * unpacked SET_PREVIEW_COSMETICS at once. The class also seeds and updates saved tap-to-unlock
 * records, builds per-rarity groups for the cosmetics panel, and grants qualifying bonus cosmetics
 * through a reward bundle.
 */
using System.Collections.Generic;
using UnityEngine;

public class CosmeticsManager : MonoBehaviour
{
	[SerializeField]
	private WheelsData m_wheelsData;

	[SerializeField]
	private ToppersData m_toppersData;

	[SerializeField]
	private TrailsData m_trailsData;

	[SerializeField]
	private SkinsData m_skinsData;

	[SerializeField]
	private SkinGenerator m_skinGenerator;

	[SerializeField]
	private CosmeticsUIItemBuilder m_cosmeticsUIItemBuilder;

	[SerializeField]
	private SpriteAssetPacker m_spriteAssetPacker;

	[SerializeField]
	private SpriteRepositoryController m_spriteRepositorycontroller;

	[SerializeField]
	private GraphicsQualityConfig m_graphicsQualityConfig;

	[SerializeField]
	private GamePlayerService m_gamePlayerService;
	private GameConfigService m_gameConfigService;
	private MessageService m_messageService;
	/// <summary>
	/// Set by Start and by SetVehicleCosmetics, and cleared when packing completes.
	/// GenerateVehicleAtlas does nothing while it is false, so repeated calls without an equip in
	/// between do not repack the atlas.
	/// </summary>
	private bool m_isAtlasUpdateRequired;
	/// <summary>
	/// Read once in Awake from the Android entry of the graphics quality config, then passed to
	/// every Process call on the packer.
	/// </summary>
	private bool m_isHDSupported;
	/// <summary>
	/// Chooses the car side sent with each cosmetics message; the SKINS default gives REAR.
	/// </summary>
	private CosmeticType m_selectedCosmeticType = CosmeticType.SKINS;

	public CosmeticType SelectedCosmeticType
	{
		get
		{
			return m_selectedCosmeticType;
		}
		set
		{
			m_selectedCosmeticType = value;
		}
	}

	private void Awake()
	{
		m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
		// Services are fetched before SetInitialTapToUnlockBonusCosmetics runs at the end of
		// Awake, because that method reads and saves through m_gamePlayerService. The locator's
		// instance replaces whatever was assigned in the inspector.
		m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
		m_messageService = ServiceLocator.GetService<MessageService>();
		// The packer is taken from this same GameObject. The completion listener is attached here,
		// before Start first triggers packing, so the first packed result reaches
		// PackingProcessCompleted.
		m_spriteAssetPacker = GetComponent<SpriteAssetPacker>();
		m_spriteAssetPacker.OnProcessCompleted.AddListener(PackingProcessCompleted);
		PlatformRequirementConfig android = m_graphicsQualityConfig.Android;
		m_isHDSupported = android.IsHDSupported();
		SetInitialTapToUnlockBonusCosmetics();
	}

	private void Start()
	{
		// Forcing the flag makes the first GenerateVehicleAtlas call pack, even though nothing has
		// been equipped yet in this session.
		m_isAtlasUpdateRequired = true;
		GenerateVehicleAtlas();
	}

	/// <summary>
	/// Seeds one unpressed record per cosmetic type and rarity only when the saved list is null or
	/// empty. An existing list is left untouched and nothing is saved.
	/// </summary>
	public void SetInitialTapToUnlockBonusCosmetics()
	{
		List<TapToUnlockData> tapToUnlockData = m_gamePlayerService.Data.TapToUnlockData;
		if (tapToUnlockData != null && tapToUnlockData.Count > 0)
		{
			return;
		}
		m_gamePlayerService.Data.TapToUnlockData = CreateInitialTapToUnlockData();
		m_gamePlayerService.Save();
	}

	/// <summary>
	/// Handles the packer's completion event by reading each sprite back under the key it was added
	/// with in GenerateVehicleAtlas, so the keys in both methods must match. The trail is a prefab
	/// rather than a packed sprite, so it is looked up directly. Clearing the flag at the end makes
	/// later GenerateVehicleAtlas calls skip until an equip sets it again.
	/// </summary>
	private void PackingProcessCompleted()
	{
		CosmeticConfig val = new CosmeticConfig();
		val.Skin = m_spriteAssetPacker.GetSprite("skin");
		val.Topper = m_spriteAssetPacker.GetSprite("topper");
		val.Wheel = m_spriteAssetPacker.GetSprite("wheel");
		val.Cabin = m_spriteAssetPacker.GetSprite("cabin");
		val.BeanHead = m_spriteAssetPacker.GetSprite("bean");
		val.Arial = m_spriteAssetPacker.GetSprite("aerial");
		val.Trail = GetEquipedTrail();
		m_messageService.Send("SET_COSMETICS", val, GetWhetherToShowFrontEndOfCar());
		m_isAtlasUpdateRequired = false;
	}

	/// <summary>
	/// Returns FRONT while the TRAILS or TOPPERS tab is selected, and REAR for SKINS, WHEELS and
	/// any other value.
	/// </summary>
	public SideOfCar GetWhetherToShowFrontEndOfCar()
	{
		return (m_selectedCosmeticType != CosmeticType.TRAILS && m_selectedCosmeticType != CosmeticType.TOPPERS) ? SideOfCar.REAR : SideOfCar.FRONT;
	}

	/// <summary>
	/// Repacks only when the stale flag is set. The Get* calls can grant and equip a default item
	/// when a category is empty, so this may change saved item state. Dispose clears the previous
	/// pack before the six sprites are added under the keys PackingProcessCompleted expects. The
	/// packed result is delivered through the OnProcessCompleted listener rather than returned.
	/// </summary>
	public void GenerateVehicleAtlas()
	{
		if (m_isAtlasUpdateRequired)
		{
			Sprite equipedSkin = GetEquipedSkin();
			Sprite equipedTopper = GetEquipedTopper();
			Sprite equipedWheel = GetEquipedWheel();
			Sprite sprite = m_spriteRepositorycontroller.GetSprite<DynamicSpriteRepository>("mini_cabin");
			Sprite sprite2 = m_spriteRepositorycontroller.GetSprite<DynamicSpriteRepository>("bean_head");
			Sprite sprite3 = m_spriteRepositorycontroller.GetSprite<DynamicSpriteRepository>("topper_base");
			m_spriteAssetPacker.Dispose();
			m_spriteAssetPacker.AddSpriteToPack(equipedSkin, "skin");
			m_spriteAssetPacker.AddSpriteToPack(equipedTopper, "topper");
			m_spriteAssetPacker.AddSpriteToPack(equipedWheel, "wheel");
			m_spriteAssetPacker.AddSpriteToPack(sprite, "cabin");
			m_spriteAssetPacker.AddSpriteToPack(sprite2, "bean");
			m_spriteAssetPacker.AddSpriteToPack(sprite3, "aerial");
			m_spriteAssetPacker.Process(m_isHDSupported);
		}
	}

	/// <summary>
	/// Ignores items that are not ICosmeticItem or whose type is NONE. Otherwise it marks the atlas
	/// stale, equips the item in its category and immediately sends a preview built from unpacked
	/// sprites. The packed atlas is only rebuilt on the next GenerateVehicleAtlas call.
	/// </summary>
	public void SetVehicleCosmetics(GCNonConsumableGameItem a_nonConsumableItem)
	{
		ICosmeticItem cosmeticItem = a_nonConsumableItem as ICosmeticItem;
		if (cosmeticItem != null && cosmeticItem.CosmeticType != CosmeticType.NONE)
		{
			m_isAtlasUpdateRequired = true;
			switch (cosmeticItem.CosmeticType)
			{
			case CosmeticType.SKINS:
				EquipSkinItem(a_nonConsumableItem);
				break;
			case CosmeticType.TOPPERS:
				EquipTopperItem(a_nonConsumableItem);
				break;
			case CosmeticType.WHEELS:
				EquipWheelItem(a_nonConsumableItem);
				break;
			case CosmeticType.TRAILS:
				EquipTrailItem(a_nonConsumableItem);
				break;
			}
			PreviewVehicleCosmetics();
		}
	}

	/// <summary>
	/// Sends SET_PREVIEW_COSMETICS with the currently equipped skin, topper, wheel and trail plus
	/// the three fixed repository sprites, without going through the packer. Each Get* call may
	/// equip a default item when its category is empty, and every skin call renders through the
	/// skin generator.
	/// </summary>
	public void PreviewVehicleCosmetics()
	{
		Sprite equipedSkin = GetEquipedSkin();
		Sprite equipedTopper = GetEquipedTopper();
		Sprite equipedWheel = GetEquipedWheel();
		GameObject equipedTrail = GetEquipedTrail();
		SideOfCar whetherToShowFrontEndOfCar = GetWhetherToShowFrontEndOfCar();
		CosmeticConfig val = new CosmeticConfig();
		val.Skin = GetEquipedSkin();
		val.Topper = GetEquipedTopper();
		val.Wheel = GetEquipedWheel();
		val.Trail = GetEquipedTrail();
		val.Cabin = m_spriteRepositorycontroller.GetSprite<DynamicSpriteRepository>("mini_cabin");
		val.BeanHead = m_spriteRepositorycontroller.GetSprite<DynamicSpriteRepository>("bean_head");
		val.Arial = m_spriteRepositorycontroller.GetSprite<DynamicSpriteRepository>("topper_base");
		m_messageService.Send("SET_PREVIEW_COSMETICS", val, whetherToShowFrontEndOfCar);
	}

	/// <summary>
	/// Returns the equipped topper's sprite. When no topper of any rarity is equipped, the config's
	/// default topper is first granted through PurchaseNonConsumableItem and marked equipped, so
	/// later calls find it as the equipped topper. The wheel, trail and skin getters below follow
	/// the same pattern with their own defaults.
	/// </summary>
	private Sprite GetEquipedTopper()
	{
		GCNonConsumableGameItem gCNonConsumableGameItem = GetEquipedTopperGameItem();
		if (gCNonConsumableGameItem == null)
		{
			gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetItem<GCNonConsumableGameItem>(m_gameConfigService.GameConfig.DefaultTopper.m_itemID);
			m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem(gCNonConsumableGameItem, null, true, true, false);
			m_gameConfigService.GameItemConfig.MarkItemAsEquiped(gCNonConsumableGameItem, true);
		}
		return GetTopperSprite(gCNonConsumableGameItem.ID);
	}

	private Sprite GetEquipedWheel()
	{
		GCNonConsumableGameItem gCNonConsumableGameItem = GetEquipedWheelGameItem();
		if (gCNonConsumableGameItem == null)
		{
			gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetItem<GCNonConsumableGameItem>(m_gameConfigService.GameConfig.DefaultWheel.m_itemID);
			m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem(gCNonConsumableGameItem, null, true, true, false);
			m_gameConfigService.GameItemConfig.MarkItemAsEquiped(gCNonConsumableGameItem, true);
		}
		return GetWheelSprite(gCNonConsumableGameItem.ID);
	}

	private GameObject GetEquipedTrail()
	{
		GCNonConsumableGameItem gCNonConsumableGameItem = GetEquipedTrailGameItem();
		if (gCNonConsumableGameItem == null)
		{
			gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetItem<GCNonConsumableGameItem>(m_gameConfigService.GameConfig.DefaultTrail.m_itemID);
			m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem(gCNonConsumableGameItem, null, true, true, false);
			m_gameConfigService.GameItemConfig.MarkItemAsEquiped(gCNonConsumableGameItem, true);
		}
		return GetTrailPrefab(gCNonConsumableGameItem.ID);
	}

	private Sprite GetEquipedSkin()
	{
		GCNonConsumableGameItem gCNonConsumableGameItem = GetEquipedSkinGameItem();
		if (gCNonConsumableGameItem == null)
		{
			gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetItem<GCNonConsumableGameItem>(m_gameConfigService.GameConfig.DefaultSkin.m_itemID);
			m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem(gCNonConsumableGameItem, null, true, true, false);
			m_gameConfigService.GameItemConfig.MarkItemAsEquiped(gCNonConsumableGameItem, true);
		}
		return GetSkinSprite(gCNonConsumableGameItem.ID);
	}

	/// <summary>
	/// Renders the sprite on demand. The generator object is switched on, given the skin ID,
	/// rendered to a sprite and switched off again, so it stays inactive between calls.
	/// </summary>
	private Sprite GetSkinSprite(string a_itemId)
	{
		m_skinGenerator.gameObject.SetActive(true);
		m_skinGenerator.SetSkinByID(a_itemId);
		Sprite result = m_skinGenerator.RenderSkinToSprite();
		m_skinGenerator.gameObject.SetActive(false);
		return result;
	}

	/// <summary>
	/// Uses a two-step lookup: the toppers data maps the item ID to a sprite name, which is then
	/// fetched from the dynamic sprite repository. GetWheelSprite works the same way with the
	/// wheels data.
	/// </summary>
	private Sprite GetTopperSprite(string a_itemId)
	{
		string topper = m_toppersData.GetTopper(a_itemId);
		return m_spriteRepositorycontroller.GetSprite<DynamicSpriteRepository>(topper);
	}

	private Sprite GetWheelSprite(string a_itemId)
	{
		string wheel = m_wheelsData.GetWheel(a_itemId);
		return m_spriteRepositorycontroller.GetSprite<DynamicSpriteRepository>(wheel);
	}

	private GameObject GetTrailPrefab(string a_itemId)
	{
		return m_trailsData.GetTrail(a_itemId);
	}

	/// <summary>
	/// Unequips whatever wheel of any rarity is currently equipped before marking the new one, so
	/// the category keeps a single equipped item. The other Equip methods do the same for their own
	/// category.
	/// </summary>
	private void EquipWheelItem(GCNonConsumableGameItem a_gameItem)
	{
		UnEquipWheelItem();
		m_gameConfigService.GameItemConfig.MarkItemAsEquiped(a_gameItem, true);
	}

	private void EquipTrailItem(GCNonConsumableGameItem a_gameItem)
	{
		UnEquipTrailItem();
		m_gameConfigService.GameItemConfig.MarkItemAsEquiped(a_gameItem, true);
	}

	private void EquipTopperItem(GCNonConsumableGameItem a_gameItem)
	{
		UnEquipTopperItem();
		m_gameConfigService.GameItemConfig.MarkItemAsEquiped(a_gameItem, true);
	}

	private void EquipSkinItem(GCNonConsumableGameItem a_gameItem)
	{
		UnEquipSkinItem();
		m_gameConfigService.GameItemConfig.MarkItemAsEquiped(a_gameItem, true);
	}

	/// <summary>
	/// Finds the equipped topper across the three rarity tiers and unmarks it; it does nothing when
	/// none is equipped.
	/// </summary>
	private void UnEquipTopperItem()
	{
		GCNonConsumableGameItem gCNonConsumableGameItem = GetEquipedTopperGameItem();
		if (gCNonConsumableGameItem != null)
		{
			m_gameConfigService.GameItemConfig.UnMarkItemAsEquiped(gCNonConsumableGameItem, true);
		}
	}

	private void UnEquipSkinItem()
	{
		GCNonConsumableGameItem gCNonConsumableGameItem = GetEquipedSkinGameItem();
		if (gCNonConsumableGameItem != null)
		{
			m_gameConfigService.GameItemConfig.UnMarkItemAsEquiped(gCNonConsumableGameItem, true);
		}
	}

	private void UnEquipTrailItem()
	{
		GCNonConsumableGameItem gCNonConsumableGameItem = GetEquipedTrailGameItem();
		if (gCNonConsumableGameItem != null)
		{
			m_gameConfigService.GameItemConfig.UnMarkItemAsEquiped(gCNonConsumableGameItem, true);
		}
	}

	private void UnEquipWheelItem()
	{
		GCNonConsumableGameItem gCNonConsumableGameItem = GetEquipedWheelGameItem();
		if (gCNonConsumableGameItem != null)
		{
			m_gameConfigService.GameItemConfig.UnMarkItemAsEquiped(gCNonConsumableGameItem, true);
		}
	}

	/// <summary>
	/// Checks the Common, Rare and Epic wheel types in that order and returns the first equipped
	/// one, or null when none is equipped. If two tiers were both marked equipped, the Common one
	/// wins. The topper, skin and trail versions below use the same order.
	/// </summary>
	public GCNonConsumableGameItem GetEquipedWheelGameItem()
	{
		GCNonConsumableGameItem gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetCurrentlyEquipedItem<CommonWheelNonConsumable>();
		if (gCNonConsumableGameItem != null)
		{
			return gCNonConsumableGameItem;
		}
		gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetCurrentlyEquipedItem<RareWheelNonConsumable>();
		if (gCNonConsumableGameItem != null)
		{
			return gCNonConsumableGameItem;
		}
		gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetCurrentlyEquipedItem<EpicWheelNonConsumable>();
		return gCNonConsumableGameItem;
	}

	public GCNonConsumableGameItem GetEquipedTopperGameItem()
	{
		GCNonConsumableGameItem gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetCurrentlyEquipedItem<CommonTopperNonConsumable>();
		if (gCNonConsumableGameItem != null)
		{
			return gCNonConsumableGameItem;
		}
		gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetCurrentlyEquipedItem<RareTopperNonConsumable>();
		if (gCNonConsumableGameItem != null)
		{
			return gCNonConsumableGameItem;
		}
		gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetCurrentlyEquipedItem<EpicTopperNonConsumable>();
		return gCNonConsumableGameItem;
	}

	public GCNonConsumableGameItem GetEquipedSkinGameItem()
	{
		GCNonConsumableGameItem gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetCurrentlyEquipedItem<CommonSkinNonConsumable>();
		if (gCNonConsumableGameItem != null)
		{
			return gCNonConsumableGameItem;
		}
		gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetCurrentlyEquipedItem<RareSkinNonConsumable>();
		if (gCNonConsumableGameItem != null)
		{
			return gCNonConsumableGameItem;
		}
		gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetCurrentlyEquipedItem<EpicSkinNonConsumable>();
		return gCNonConsumableGameItem;
	}

	public GCNonConsumableGameItem GetEquipedTrailGameItem()
	{
		GCNonConsumableGameItem gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetCurrentlyEquipedItem<CommonTrailNonConsumable>();
		if (gCNonConsumableGameItem != null)
		{
			return gCNonConsumableGameItem;
		}
		gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetCurrentlyEquipedItem<RareTrailNonConsumable>();
		if (gCNonConsumableGameItem != null)
		{
			return gCNonConsumableGameItem;
		}
		gCNonConsumableGameItem = m_gameConfigService.GameItemConfig.GetCurrentlyEquipedItem<EpicTrailNonConsumable>();
		return gCNonConsumableGameItem;
	}

	/// <summary>
	/// Builds the cross product of cosmetic types and rarities, skipping NONE on both sides, with
	/// each record starting with TapToUnlockPressed false. For example, four cosmetic types and
	/// three rarities other than NONE would give twelve records.
	/// </summary>
	public List<TapToUnlockData> CreateInitialTapToUnlockData()
	{
		List<TapToUnlockData> list = new List<TapToUnlockData>();
		foreach (CosmeticType value2 in System.Enum.GetValues(typeof(CosmeticType)))
		{
			if (value2 == CosmeticType.NONE)
			{
				continue;
			}
			foreach (Rarity value3 in System.Enum.GetValues(typeof(Rarity)))
			{
				if (value3 != Rarity.NONE)
				{
					TapToUnlockData tapToUnlockData = new TapToUnlockData();
					tapToUnlockData.CosmeticType = value2;
					tapToUnlockData.Rarity = value3;
					tapToUnlockData.TapToUnlockPressed = false;
					TapToUnlockData item = tapToUnlockData;
					list.Add(item);
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Marks the first record matching the tuple's type and rarity as pressed, then stops
	/// searching. The player data is saved even when no record matches.
	/// </summary>
	public void SaveBonusCosmeticTappedOnData(System.Tuple<CosmeticType, Rarity> a_bonusCosmeticTappedOn)
	{
		List<TapToUnlockData> tapToUnlockData = m_gamePlayerService.Data.TapToUnlockData;
		CosmeticType item = a_bonusCosmeticTappedOn.Item1;
		Rarity item2 = a_bonusCosmeticTappedOn.Item2;
		foreach (TapToUnlockData item3 in tapToUnlockData)
		{
			if (item3.CosmeticType == item && item3.Rarity == item2)
			{
				item3.TapToUnlockPressed = true;
				break;
			}
		}
		m_gamePlayerService.Save();
	}

	/// <summary>
	/// Selects the data source by type; an unhandled type such as NONE leaves an empty item list.
	/// It then asks the UI item builder for one group per rarity, skipping NONE, so the result
	/// holds one entry per rarity in enum order.
	/// </summary>
	public List<CosmeticsGroupUIDataItem> GetCosmeticPanelDataItems(CosmeticType a_cosmeticType, LocalisationData a_localisationData, CosmeticsUILibrary a_cosmeticUILibrary, LevelupRewardData a_levelupRewardData, int a_playerLevel, List<TapToUnlockData> a_tapToUnlockData)
	{
		List<CosmeticsGroupUIDataItem> list = new List<CosmeticsGroupUIDataItem>();
		List<CosmeticItem> list2 = new List<CosmeticItem>();
		switch (a_cosmeticType)
		{
		case CosmeticType.SKINS:
			list2 = m_skinsData.GetCosmeticItems();
			break;
		case CosmeticType.WHEELS:
			list2 = m_wheelsData.GetCosmeticItems();
			break;
		case CosmeticType.TRAILS:
			list2 = m_trailsData.GetCosmeticItems();
			break;
		case CosmeticType.TOPPERS:
			list2 = m_toppersData.GetCosmeticItems();
			break;
		}
		foreach (Rarity value in System.Enum.GetValues(typeof(Rarity)))
		{
			if (value != Rarity.NONE)
			{
				list.Add(m_cosmeticsUIItemBuilder.GetCosmeticUIDataItems(list2, a_cosmeticType, value, a_localisationData, a_cosmeticUILibrary, m_spriteRepositorycontroller, a_levelupRewardData, a_playerLevel, a_tapToUnlockData));
			}
		}
		return list;
	}

	/// <summary>
	/// Collects the bonus items that have become unlockable in all four categories, in skin, wheel,
	/// trail, topper order. When there is at least one, they are bundled into the configured loot
	/// reward consumable, tagged with origin "bonus_item" and granted by purchasing that bundle
	/// once. The same list is returned, and it is empty when nothing qualified.
	/// </summary>
	public List<GCGameItemBase> UnlockBonusItems()
	{
		List<GCGameItemBase> list = new List<GCGameItemBase>();
		list.AddRange(GetUnlockedBonusItems(m_skinsData.GetCosmeticItems()));
		list.AddRange(GetUnlockedBonusItems(m_wheelsData.GetCosmeticItems()));
		list.AddRange(GetUnlockedBonusItems(m_trailsData.GetCosmeticItems()));
		list.AddRange(GetUnlockedBonusItems(m_toppersData.GetCosmeticItems()));
		if (list.Count > 0)
		{
			RewardConsumable rewardConsumable = (RewardConsumable)m_gameConfigService.GameItemConfig.GetItemData(m_gameConfigService.GameConfig.LootRewardBundleItem.m_itemID);
			rewardConsumable.AddBundledItems(list);
			rewardConsumable.Origin = "bonus_item";
			m_gameConfigService.GameItemConfig.PurchaseItem(rewardConsumable, null, 1, true, false, false, Origin.NONE);
		}
		return list;
	}

	/// <summary>
	/// For each rarity other than NONE, scans the items of that rarity that are included in the
	/// game. A bonus-unlock item becomes the candidate, but if it is already owned, that rarity
	/// yields nothing. An unowned regular item with DisplayOrder below 9 also blocks the rarity,
	/// while regular items with a higher DisplayOrder never block.
	/// </summary>
	private List<GCGameItemBase> GetUnlockedBonusItems(List<CosmeticItem> a_cosmeticItems)
	{
		List<GCGameItemBase> list = new List<GCGameItemBase>();
		foreach (Rarity value in System.Enum.GetValues(typeof(Rarity)))
		{
			if (value != Rarity.NONE)
			{
				GCNonConsumableGameItem gCNonConsumableGameItem = null;
				bool flag = true;
				foreach (CosmeticItem a_cosmeticItem in a_cosmeticItems)
				{
					if (a_cosmeticItem.Rarity != (int)value)
					{
						continue;
					}
					GCNonConsumableGameItem gCNonConsumableGameItem2 = (GCNonConsumableGameItem)m_gameConfigService.GameItemConfig.GetItemData(a_cosmeticItem.ID);
					if (!gCNonConsumableGameItem2.IsIncludedInGame)
					{
						continue;
					}
					bool flag2 = m_gameConfigService.GameItemConfig.IsItemOwned(gCNonConsumableGameItem2);
					if (gCNonConsumableGameItem2.IsBonusUnlock())
					{
						gCNonConsumableGameItem = gCNonConsumableGameItem2;
						if (flag2)
						{
							flag = false;
							break;
						}
					}
					else if (gCNonConsumableGameItem2.DisplayOrder < 9 && !flag2)
					{
						flag = false;
						break;
					}
				}
				// Example: a rarity with regular items at DisplayOrder 1 and 2, both owned, plus
				// one unowned bonus item adds that bonus item. If the item at order 2 were
				// unowned, the scan would stop there and add nothing. When several bonus items
				// share a rarity, the last one seen before any break is the candidate.
				if (flag && gCNonConsumableGameItem != null)
				{
					list.Add(gCNonConsumableGameItem);
				}
			}
		}
		return list;
	}
}
