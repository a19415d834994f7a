/*
 * Gives the player's active boosters back as a reward after a rewarded advert on the game-over
 * screen. On iPhone and Android, Execute mutes advert audio and hands a rewarded request to the
 * advert manager, which calls OnSavePowerupsAdComplete or OnAdFail later. On every other platform
 * the reward is granted at once, with no advert. Both callbacks turn advert audio back on, so the
 * mute sent by Execute is undone on either path.
 */
using System.Collections.Generic;
using IxvoVia.Adverts;
using IxvoVia.Adverts.AdvertRequests;

public class SavePowerupsWatchAdGameOverCommand : AbstractCommand
{
    private MessageService m_messageService;
    private LocalisationData m_localisationData;
    private BoosterManager m_powerupManager;
    private GameConfigService m_gameConfigService;
    private GameStateMachine m_gameStateMachine;

    public SavePowerupsWatchAdGameOverCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_messageService = a_dependancyContainer.Get<MessageService>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_powerupManager = a_dependancyContainer.Get<BoosterManager>();
        m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

    protected override void Execute(object[] a_data)
    {
        if(UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer
            || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            m_messageService.Send("AD_AUDIO_ACTIVE", false);

            // Three of the callback slots are filled: OnAdFail twice and OnSavePowerupsAdComplete
            // once, so any outcome that reaches a callback turns audio back on.
            BeanRewardedAdvertRequest l_request = new BeanRewardedAdvertRequest(
                AdvertZones.GAME_OVER,
                m_localisationData.AdvertLoading,
                m_localisationData.NoAdvertSorry,
                m_localisationData.AdvertNotAvailable,
                false,
                null,
                OnAdFail,
                null,
                OnSavePowerupsAdComplete,
                OnAdFail);

            AdvertManager.Instance.RequestAdvert(l_request);
        }
        else
        {
            // The reward runs synchronously here, so on these platforms the completion is logged
            // to analytics before the tap is logged below.
            OnSavePowerupsAdComplete();
        }

        AnalyticsHelper.Instance.LogRewardedAdTapped(AdvertZones.GAME_OVER);
    }

    private void OnAdFail()
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", true);
    }

    /// <summary>
    /// Checks if player has watched an ad. If so, then he gets consumables as a reward
    /// </summary>
    private void OnSavePowerupsAdComplete()
    {
        List<GCGameItemBase> l_powerUpsToSave = new List<GCGameItemBase>();

        // Enum.GetValues walks every BoosterType value. For example, if two boosters are active,
        // the list ends up holding their two consumable items.
        foreach (BoosterType l_type in System.Enum.GetValues(typeof(BoosterType)))
        {
            if (m_powerupManager.IsBoosterActive(l_type))
            {
                l_powerUpsToSave.Add(m_powerupManager.GetConsumableItem(l_type));
            }
        }

        // With no active booster nothing is purchased, yet the game-over panel is still hidden and
        // the state still changes below.
        if (l_powerUpsToSave.Count > 0)
        {
            // Looks up the reward-bundle item named in the game config, fills it with the
            // collected consumables and grants it through PurchaseConsumableItem. The config item
            // must be a RewardConsumable, or the as-cast yields null.
            RewardConsumable l_powerupRewardItem = m_gameConfigService.GameItemConfig.GetItemData(m_gameConfigService.GameConfig.PowerupRewardBundleItem.m_itemID) as RewardConsumable;
            l_powerupRewardItem.AddBundledItems(l_powerUpsToSave);
            m_gameConfigService.GameItemConfig.PurchaseConsumableItem(l_powerupRewardItem);
        }

        m_messageService.Send("HIDE_GAME_OVER_PANEL");

        // Go to game so that player doesnt stay on Game Over screen or in a bakground game state
        // where he may loose a delivery if packages are lost or have another one  delayed as availability time has passed
        m_gameStateMachine.ChangeState(GameState.MENU_BOOSTER_MACHINE);

        // Track for returning and NEW users
        AnalyticsHelper.IsRewardedAdWatched = true;

        m_messageService.Send("AD_AUDIO_ACTIVE", true);           

        AnalyticsHelper.Instance.LogRewardedAdComplete(AdvertZones.GAME_OVER);
    }
}
