/*
 * Buys a level-up from an upgrade item. The first argument is the upgrade item, and the second is
 * the screen it was bought from. Execute logs the level-up, sets the player level, spends the
 * costs and resets order-board timers. It then clears pre-level-two tutorials while the LEVEL_UP
 * step is incomplete, updates the wallet, refreshes a panel depending on origin, and syncs with
 * Argo last.
 */
using System.Linq;
using PriraRen.Skeleton.Argo;
using AssetBundleManagement;

public class UpgradePurchaseCommand : AbstractCommand
{
    private UpgradeManager m_upgradeManager;
    private LocalisationData m_localisationData;
    private UpgradeUIItemBuilder m_upgradeUIItemBuilder;
    private LevelupRewardData m_levelupRewardData;
    private GamePlayerService m_gamePlayerService;
    private GameConfigService m_gameConfigService;
    private AssetVendor m_assetVendor;
    private OrderBoardManager m_orderBoardManager;
    private TutorialManager m_tutorialManager;
    private TransactionManager m_transactionManager;

    public UpgradePurchaseCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
            : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
        m_upgradeManager = a_dependancyContainer.Get<UpgradeManager>();
        m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
        m_levelupRewardData = m_dependancyContainer.Get<LevelupRewardData>();
        m_upgradeUIItemBuilder = m_dependancyContainer.Get<UpgradeUIItemBuilder>();
        m_localisationData = m_dependancyContainer.Get<LocalisationData>();
        m_assetVendor = m_dependancyContainer.Get<AssetVendor>();
        m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
        m_tutorialManager = a_dependancyContainer.Get<TutorialManager>();
        m_transactionManager = a_dependancyContainer.Get<TransactionManager>();
    }

    protected override void Execute(object[] a_data)
    {
        UpgradeUIDataItem l_dataItem = (UpgradeUIDataItem)a_data[0];
        Origin l_originFrom = (Origin)a_data[1];

        AnalyticsHelper.Instance.LogLevelUp(l_dataItem);
		// The level is set directly to the item's UnlockLevel rather than incremented, and this
		// happens before any currency is spent.
		m_gamePlayerService.SetPlayerLevel(l_dataItem.UnlockLevel);

		PurchaseLevelUpgrade(l_dataItem);
		m_orderBoardManager.ResetActiveTimers();

		// Once LEVEL_UP is complete, this clearing step is skipped.
		if ( m_tutorialManager.IsComplete(TutorialStep.LEVEL_UP) == false )
		{
			m_tutorialManager.ClearPreLevelTwoTutorials();
		}

        // After the wallet update, only the UPGRADES_SCREEN and RUN_COMPLETION origins refresh a
        // panel below; any other origin refreshes nothing.
        m_messageService.Send("UPDATE_WALLET");

        // If clicked from Upgrade screen, Refresh the upgrade screen
        if(l_originFrom == Origin.UPGRADES_SCREEN)
        {
	        // don't want to hide, just transition forward to overview once complete
	        m_messageService.Send("UPDATE_UPGRADE_ITEMS_FOR_UPGRADE_PANEL", false, false);
        }
        else if( l_originFrom == Origin.RUN_COMPLETION ) // Else if from Run success, refresh delivery success screen
        {
			// don't want to hide, just transition forward to overview once complete
	        m_messageService.Send("UPDATE_UPGRADE_ITEMS_FOR_DELIVERY_SUCCES_", false, false);
		}
		
		ArgoManager.TrySyncDataWithArgo();
    }

    /// <summary>
    /// Ppurchase upgrade for level up.
    /// </summary>
    /// <param name="a_upgradeItem">A upgrade item.</param>
    private void PurchaseLevelUpgrade(UpgradeUIDataItem a_upgradeItem)
    {
        // Gold is spent to the item's GoldCost. Each of the four token types is then charged the
        // same TokenCostPerType, so a cost of 3 takes 12 tokens in all. Only the last spend passes
        // true as its final flag.
        m_transactionManager.SpendAmountOfItem<GoldConsumable>(a_upgradeItem.GoldCost, Origin.LEVEL_UP, false);

        m_transactionManager.SpendAmountOfItem<TokenEngineConsumable>(a_upgradeItem.TokenCostPerType, Origin.LEVEL_UP, false);
        m_transactionManager.SpendAmountOfItem<TokenHandlingConsumable>(a_upgradeItem.TokenCostPerType, Origin.LEVEL_UP, false);
        m_transactionManager.SpendAmountOfItem<TokenSuspensionConsumable>(a_upgradeItem.TokenCostPerType, Origin.LEVEL_UP, false);
        m_transactionManager.SpendAmountOfItem<TokenGripConsumable>(a_upgradeItem.TokenCostPerType, Origin.LEVEL_UP, true);

        // The purchase sound plays after all five spends.
        m_messageService.Send("SFX_PLAY_PURCHASE");
    }
}
