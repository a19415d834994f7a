/*
 * Equips a cosmetic on the vehicle and refreshes the cosmetics panel for its type. The first
 * argument is the game item, and the second is the origin recorded in analytics. Items that are
 * not cosmetics, or whose cosmetic type is NONE, are ignored and no message is sent. For the rest,
 * the command equips the item, switches the selected tab to its type, rebuilds the panel the same
 * way UpdateCosmeticTabCommand does, clears the item's UI notification and logs the equip.
 */
using System.Collections.Generic;

public class UpgradeCosmeticsItemCommand : AbstractCommand
{
    private CosmeticsManager m_cosmeticsManager;
    private SkinGenerator m_skinGenerator;
    private GameConfigService m_gameConfigService;
    private LocalisationData m_localisationData;
    private CosmeticsUILibrary m_cosmeticUILibrary;
    private LevelupRewardData m_levelupRewardData;
    private GamePlayerService m_gamePlayerService;

    public UpgradeCosmeticsItemCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_cosmeticsManager = a_dependancyContainer.Get<CosmeticsManager>();
        m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_cosmeticUILibrary = a_dependancyContainer.Get<CosmeticsUILibrary>();
        m_levelupRewardData = a_dependancyContainer.Get<LevelupRewardData>();
        m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
    }

    protected override void Execute(object[] a_data)
    {
        GCNonConsumableGameItem l_gameItem = (GCNonConsumableGameItem)a_data[0];
        Origin l_equippedCosmeticOrigin = (Origin)a_data[1];

        ICosmeticItem l_cosmeticItem = l_gameItem as ICosmeticItem;
        // A cosmetic without a rarity leaves this null, and it is passed to analytics as null.
        IRarityItem l_rarityItem = l_gameItem as IRarityItem;

        if (l_cosmeticItem != null && l_cosmeticItem.CosmeticType != CosmeticType.NONE)
        {
            m_cosmeticsManager.SetVehicleCosmetics(l_gameItem);
            // The car side is read right after the new cosmetic is equipped and is sent with the
            // panel update.
            SideOfCar l_vehicleSideToShow = m_cosmeticsManager.GetWhetherToShowFrontEndOfCar();

            m_cosmeticsManager.SelectedCosmeticType = l_cosmeticItem.CosmeticType;

            string l_decoratorToolBoxId = m_gameConfigService.GameConfig.LootTypeItems.DecoratorsToolbox.m_itemID;
            var l_itemData = m_gameConfigService.GameItemConfig.GetItemData(l_decoratorToolBoxId) as GCConsumableGameItem;
            // The unlock cost is the first soft-currency price of the decorators toolbox item,
            // which must be a GCConsumableGameItem with at least one price.
            int l_cosmeticUnlockCost = l_itemData.SoftCurrencyCost[0];

            List<CosmeticsGroupUIDataItem> l_dataItems = m_cosmeticsManager.GetCosmeticPanelDataItems
            (
                l_cosmeticItem.CosmeticType,
                m_localisationData,
                m_cosmeticUILibrary,
                m_levelupRewardData,
                m_gamePlayerService.Data.PlayerLevel,
                m_gamePlayerService.Data.TapToUnlockData
            );

            m_messageService.Send(
                    "UPDATE_COSMETIC_PANEL",
                    l_dataItems,
                    l_cosmeticItem.CosmeticType,
                    m_localisationData,
                    l_cosmeticUnlockCost,
                    l_vehicleSideToShow);

            // The notification is keyed by the item's ID.
            UINotificationManager.Instance.ClearUINotification(l_gameItem.ID);

            AnalyticsHelper.Instance.LogCosmeticEquipped(l_gameItem, l_cosmeticItem.CosmeticType, l_equippedCosmeticOrigin, l_rarityItem);

        }
    }
}
