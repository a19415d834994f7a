/*
 * Refreshes the cosmetics panel. It unlocks bonus items and rebuilds the panel data for the
 * selected cosmetic type from the player's level and tap-to-unlock data. It then reads the toolbox
 * item's price and sends everything, with the car side to show, to the panel. When the HUD toolbox
 * button opened the panel, it also shows the vehicle panel.
 */
using System.Collections.Generic;

public class CosmeticsStateCommand : AbstractCommand
{
	private CosmeticsManager m_cosmeticsManager;
	private List<CosmeticsGroupUIDataItem> m_cosmeticDataItems;
	private LocalisationData m_localisationData;
	private CosmeticsUILibrary m_cosmeticUILibrary;
	private GamePlayerService m_gamePlayerService;
	private LevelupRewardData m_levelupRewardData;
	private GameConfigService m_gameConfigService;

	public CosmeticsStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_cosmeticsManager = m_dependancyContainer.Get<CosmeticsManager>();
		m_localisationData = m_dependancyContainer.Get<LocalisationData>();
		m_cosmeticUILibrary = m_dependancyContainer.Get<CosmeticsUILibrary>();
		m_gamePlayerService = m_dependancyContainer.Get<GamePlayerService>();
		m_levelupRewardData = m_dependancyContainer.Get<LevelupRewardData>();
		m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
	}

	protected override void Execute(object[] a_data)
	{
		// a_data needs at least two entries: a bool saying whether the HUD toolbox button opened
		// this, and the UpgradeCosmeticsScreen passed on to the vehicle panel.
		var toolboxButtonPressedFromHud = (bool) a_data[0];
		var upgradeScreen = (UpgradeCosmeticsScreen) a_data[1];
		m_cosmeticsManager.UnlockBonusItems();
		m_cosmeticDataItems = m_cosmeticsManager.GetCosmeticPanelDataItems (m_cosmeticsManager.SelectedCosmeticType, 
			m_localisationData, m_cosmeticUILibrary, m_levelupRewardData, m_gamePlayerService.Data.PlayerLevel, 
			m_gamePlayerService.Data.TapToUnlockData);
		var toolBoxDesignatedID = m_gameConfigService.GameConfig.LootTypeItems.DecoratorsToolbox.m_itemID;
		// The config entry for the toolbox is cast to GCConsumableGameItem, and only its first
		// SoftCurrencyCost entry is used as the displayed price.
		GCConsumableGameItem toolboxItem = (GCConsumableGameItem) m_gameConfigService.GameItemConfig.GetItemData(toolBoxDesignatedID);
		var toolboxPrice = toolboxItem.SoftCurrencyCost[0];
		var side = m_cosmeticsManager.GetWhetherToShowFrontEndOfCar();
		m_messageService.Send("UPDATE_COSMETIC_PANEL", m_cosmeticDataItems, m_cosmeticsManager.SelectedCosmeticType, m_localisationData, toolboxPrice, side);

		if (toolboxButtonPressedFromHud)
		{
			m_messageService.Send("SHOW_VEHICLE_PANEL", upgradeScreen);
		}

		m_messageService.Send("SET_TOP_CONTAINER", SettingsBackState.BACK, ComponentState.ON, ComponentState.ON);
	}
}
