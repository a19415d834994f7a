/*
 * Builds and shows the shop screen. On each Execute it hides open menu panels and asks ShopManager
 * for five freshly built display lists: offers, non-consumables, gems, coins and loot, where loot
 * also draws on the loot table. It also gets a loot box timer computed from balance and player
 * data. It then clears the old non-consumable entries and sends everything, together with the shop
 * state and origin, in SHOW_SHOP_PANEL. Finally it records the shop screen in analytics.
 */
using System.Collections.Generic;

public class ShopStateCommand : AbstractCommand {

	private ShopManager m_shopManager;

	private LocalisationData m_localisationData;
	private LootTableDataAsset m_lootTableData;

	private GameBalanceService m_gameBalanceService;
	private GamePlayerService m_gamePlayerService;
	private ShopData m_shopData;
	private GameConfigService m_gameConfigService;

	/// <summary>
	/// Hold the results of the latest Execute; each call replaces them.
	/// </summary>
	private List<ShopUIDataItem> m_offerUIDataItems;
	private List<ShopUIDataItem> m_nonConsumableUIDataItems;
	private List<ShopUIDataItem> m_gemUIDataItems;
	private List<ShopUIDataItem> m_coinUIDataItems;
	private List<ShopUIDataItem> m_lootUIDataItems;

	private LootBoxTimer m_lootBoxTimer;

	public ShopStateCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer) {

		m_shopManager = m_dependancyContainer.Get<ShopManager> ();

		m_localisationData = m_dependancyContainer.Get<LocalisationData> ();
		m_lootTableData = m_dependancyContainer.Get<LootTableDataAsset> ();

		m_gameBalanceService = m_dependancyContainer.Get<GameBalanceService> ();
		m_gamePlayerService = m_dependancyContainer.Get<GamePlayerService> ();

		m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();

		m_shopData = m_dependancyContainer.Get<ShopData> ();

	}

	protected override void Execute (object[] a_data) {

		m_messageService.Send ("HIDE_OPEN_MENU_PANELS");
		
		m_offerUIDataItems = m_shopManager.GetOfferItems (m_localisationData);

		m_nonConsumableUIDataItems = m_shopManager.GetNonConsumableItems (m_localisationData);

		m_gemUIDataItems = m_shopManager.GetGemItems (m_localisationData);
		m_coinUIDataItems = m_shopManager.GetCoinItems (m_localisationData);
		m_lootUIDataItems = m_shopManager.GetLootItems (m_localisationData, m_lootTableData);

		m_lootBoxTimer = m_shopManager.GetLootBoxTimer (m_gameBalanceService, m_gamePlayerService);

		// Sent before SHOW_SHOP_PANEL, so non-consumable entries from a previous visit are cleared
		// before the new ones arrive.
		m_messageService.Send ("CLEAR_SHOP_NON_CONSUMABLE_ITEMS");
		m_messageService.Send ("SET_TOP_CONTAINER", SettingsBackState.BACK, ComponentState.OFF, ComponentState.ON);
		m_messageService.Send ("SHOW_SHOP_PANEL", m_offerUIDataItems, m_nonConsumableUIDataItems, m_gemUIDataItems, m_coinUIDataItems, m_lootUIDataItems, m_lootBoxTimer, m_shopManager.ShopState, m_shopManager.Origin);

		AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.SHOP);

	}

}
