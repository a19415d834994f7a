/*
 * Shows the results screen after a run. It builds the delivery-success data from many services,
 * requests an interstitial advert when no upgrade is ready, and builds the upgrade items. It tells
 * the tutorial whether this run completed the work order, shows both results panels and hides the
 * top bar. It then logs the lifetime delivered-package total as a score, resets the booster
 * launcher and tries a data sync. The advert callbacks mute ad audio while an advert shows and
 * restore it on completion or failure.
 */
using System;
using PriraRen.Skeleton.Argo;
using PriraRen.Skeleton.Scores.Managers;
using AssetBundleManagement;
using IxvoVia.Adverts;
using IxvoVia.Adverts.AdvertRequests;
using Object = UnityEngine.Object;

public class MenuSummaryStateCommand : AbstractCommand
{
    private GamePlayerService m_gamePlayerService;
    private GamePlayManager m_gamePlayManager;
    private LootTableDataAsset m_lootTableData;
    private GameConfigService m_gameConfigService;
    private AudioService m_audioService;
    private UpgradeManager m_upgradeManager;
    private LevelupRewardData m_levelupRewardData;
    private StackManager m_stackManager;
    private CharacterData m_characterData;
    private DeliverySuccessUIItemBuilder m_deliverySuccessUIItemBuilder;
    private TutorialManager m_tutorialManager;
    private LocalisationData m_localisationData;
    private UpgradeUIItemBuilder m_upgradeUIItemBuilder;
    private AssetVendor m_assetVendor;
    private SpriteRepositoryController m_spriteRepositoryController;
    private GameBalanceService m_gameBalanceService;
    private ShopManager m_shopManager;
    private BoosterLauncher m_boosterLauncher;

    public MenuSummaryStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_gamePlayerService = m_dependancyContainer.Get<GamePlayerService>();
        m_gamePlayManager = m_dependancyContainer.Get<GamePlayManager>();
        m_lootTableData = m_dependancyContainer.Get<LootTableDataAsset>();
        m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
        m_audioService = m_dependancyContainer.Get<AudioService>();
        m_upgradeManager = m_dependancyContainer.Get<UpgradeManager>();
        m_levelupRewardData = m_dependancyContainer.Get<LevelupRewardData>();
        m_stackManager = m_dependancyContainer.Get<StackManager>();
        m_characterData = m_dependancyContainer.Get<CharacterData>();
        m_deliverySuccessUIItemBuilder = m_dependancyContainer.Get<DeliverySuccessUIItemBuilder>();
        m_tutorialManager = m_dependancyContainer.Get<TutorialManager>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_assetVendor = a_dependancyContainer.Get<AssetVendor>();
        m_upgradeUIItemBuilder = a_dependancyContainer.Get<UpgradeUIItemBuilder>();
        m_spriteRepositoryController = a_dependancyContainer.Get<SpriteRepositoryController>();
        m_gameBalanceService = a_dependancyContainer.Get<GameBalanceService>();
        m_shopManager = a_dependancyContainer.Get<ShopManager>();
        m_boosterLauncher = m_dependancyContainer.Get<BoosterLauncher>();
    }

    protected override void Execute(object[] a_data)
    {
        // a_data[0] must be a bool saying whether the run was won.
        var wonRun = (bool) a_data[0];
		var deliverySuccessUIDataItem = GetDeliverySuccessUIDataItem();
		if(!deliverySuccessUIDataItem.IsUpgradeReady)
            RequestAdvert();
		SetAnalytics();
		var upgradeUIDataItem = m_upgradeManager.GetUpgradeItems(m_upgradeUIItemBuilder, m_localisationData, m_assetVendor, m_spriteRepositoryController);

        // The work order counts as completed by the run only when the special package was
        // delivered and the run was won; a lost run with the package delivered gives false.
        var runComplete = deliverySuccessUIDataItem.IsSpecialPackageDelivered && wonRun;
		m_tutorialManager.WorkOrderCompletedViaRun(runComplete);
		m_messageService.Send("SHOW_DELIVERY_SUCCESS_PANEL", deliverySuccessUIDataItem, wonRun);
        m_messageService.Send("SET_DELIVERY_SUCCESS_UPGRADES_PANEL", upgradeUIDataItem, wonRun);
        m_messageService.Send("HIDE_TOP_CONTAINER");
	    // The logged score is the lifetime total kept in player data, not this run's count.
	    ScoreManager.Instance.LogScore(m_gamePlayerService.Data.TotalPackagesDelivered);
		m_boosterLauncher.Reset();
        ArgoManager.TrySyncDataWithArgo();
    }

    /// <summary>
    /// Requests an interstitial for the game-continue zone only when the player does not own the
    /// remove-ads item and does own the level-up tutorial item; otherwise nothing happens.
    /// </summary>
    private void RequestAdvert()
    {
        var removeAdItemReference = m_gameConfigService.GameConfig.NonConsumables.RemoveAds;
        var playerOwnsAdRemove = m_gameConfigService.GameItemConfig.IsItemOwned(removeAdItemReference.m_itemID);
        if(!playerOwnsAdRemove)
        {
            var firstProgressionReference = m_gameConfigService.GameConfig.TutorialItems.LevelUp;
            var playerCompletedTutorial = m_gameConfigService.GameItemConfig.IsItemOwned(firstProgressionReference.m_itemID);
            if (playerCompletedTutorial)
            {
                // OnAdFail is passed in two callback slots, OnShowAd mutes ad audio, and
                // OnAdComplete restores it and logs completion.
                var interstitialAdverRequest = new BeanInterstitialAdvertRequest(AdvertZones.GAME_CONTINUE,
                    m_localisationData.AdvertLoading,
                    false,
                    null,
                    OnAdFail,
                    OnShowAd,
                    OnAdComplete,
                    OnAdFail,
                    true);
                AdvertManager.Instance.RequestAdvert(interstitialAdverRequest);

                // The same request object is sent to the UI so a button listener can be attached
                // to it.
                m_messageService.Send("GAME_CONTINUE_ADD_BUTTON_LISTENER", interstitialAdverRequest);
            }
        }
        
    }

    private void OnShowAd()
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", false);
    }
    
    /// <summary>
    /// Restores ad audio and logs an interstitial completion for the game-continue zone.
    /// </summary>
    private void OnAdComplete()
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", true);
		AnalyticsHelper.Instance.LogInterstitialAdComplete(AdvertZones.GAME_CONTINUE);
    }
    
    private void OnAdFail()
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", true);
    }
    
    private void SetAnalytics()
    {
        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.RESULTS);
    }

    /// <summary>
    /// Gathers the panel data through DeliverySuccessUIItemBuilder, passing every service it reads.
    /// IsUpgradeReady and IsSpecialPackageDelivered on the result drive the advert and tutorial
    /// decisions in Execute.
    /// </summary>
    private DeliverySuccessUIDataItem GetDeliverySuccessUIDataItem()
    {
        return m_deliverySuccessUIItemBuilder.GetDeliverySuccessUIDataItem(m_upgradeManager, m_gameConfigService, 
            m_gamePlayerService, m_levelupRewardData, m_stackManager, m_gamePlayManager, m_characterData, m_tutorialManager, m_gameBalanceService, m_shopManager);
    }
}
