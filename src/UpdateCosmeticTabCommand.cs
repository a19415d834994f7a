/*
 * Refreshes the cosmetics panel for the tab the player picked. It records the chosen type on the
 * cosmetics manager and reads the unlock cost from the decorators toolbox item. It then builds the
 * panel's group items for the player's level and tap-to-unlock data, and sends them in
 * UPDATE_COSMETIC_PANEL along with the side of the car to show.
 */
using System;
using System.Collections.Generic;



public class UpdateCosmeticTabCommand : AbstractCommand
{
    private CosmeticsManager m_cosmeticsManager;
    private LocalisationData m_localisationData;
    private CosmeticsUILibrary m_cosmeticUILibrary;
    private GamePlayerService m_gamePlayerService;
    private LevelupRewardData m_levelupRewardData;
    private GameConfigService m_gameConfigService;



    public UpdateCosmeticTabCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
            : base(a_targetMessage, a_dependancyContainer)
    {
        m_cosmeticsManager = a_dependancyContainer.Get<CosmeticsManager>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_cosmeticUILibrary = a_dependancyContainer.Get<CosmeticsUILibrary>();
        m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
        m_levelupRewardData = a_dependancyContainer.Get<LevelupRewardData>();
        m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
    }

    protected override void Execute(object[] a_data)
    {
        CosmeticType l_cosmeticType = (CosmeticType)a_data[0];

        m_cosmeticsManager.SelectedCosmeticType = l_cosmeticType;

        // The unlock cost is the first soft-currency price of the decorators toolbox item. That
        // item must be a GCConsumableGameItem with at least one price entry, or the as-cast gives
        // null or the index throws.
        String l_decoratorToolBoxId = m_gameConfigService.GameConfig.LootTypeItems.DecoratorsToolbox.m_itemID;
        var l_itemData = m_gameConfigService.GameItemConfig.GetItemData(l_decoratorToolBoxId) as GCConsumableGameItem;
        int l_cosmeticUnlockCost = l_itemData.SoftCurrencyCost[0];


        // The group items depend on the player level and the tap-to-unlock data, both read from
        // the saved player data on every call.
        List<CosmeticsGroupUIDataItem> l_dataItems = m_cosmeticsManager.GetCosmeticPanelDataItems(
                                                     l_cosmeticType,
                                                    m_localisationData,
                                                     m_cosmeticUILibrary,
                                                     m_levelupRewardData,
                                                     m_gamePlayerService.Data.PlayerLevel,
                                                     m_gamePlayerService.Data.TapToUnlockData );

        SideOfCar l_vehicleSideToShow = m_cosmeticsManager.GetWhetherToShowFrontEndOfCar();


        m_messageService.Send("UPDATE_COSMETIC_PANEL",
                            l_dataItems,
                            l_cosmeticType,
                            m_localisationData,
                            l_cosmeticUnlockCost,
                            l_vehicleSideToShow );

    }
}
