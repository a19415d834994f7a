/*
 * Grants a booster in return for a rewarded advert. Execute stores the success callback and the
 * booster item and logs the tap. On Android or iPhone it mutes ad audio and requests the advert;
 * on any other platform it grants the reward at once. OnWatchedAdSuccessfully restores audio,
 * passes the stored item to the callback if one was given, and logs completion.
 */
using IxvoVia;
using IxvoVia.Adverts;
using IxvoVia.Adverts.AdvertRequests;
using UnityEngine;

public class WatchAdToGetPowerUpCommand : AbstractCommand
{
    private LocalisationData m_localisationData;
    private CraftableBoosterDataItem m_craftablePowerUpContainer;
    private WatchAdSuccess m_watchedAdSuccessfully;

    public WatchAdToGetPowerUpCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
    }

    protected override void Execute(object[] a_data)
    {
        // Both values are kept in fields because the advert reports back later; a second Execute
        // before then replaces them.
        m_watchedAdSuccessfully = (WatchAdSuccess) a_data[0];
        m_craftablePowerUpContainer = (CraftableBoosterDataItem) a_data[1];
        AnalyticsHelper.Instance.LogRewardedAdTapped(AdvertZones.ADD_BOOSTER);
        
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            m_messageService.Send("AD_AUDIO_ACTIVE", false);
            BeanRewardedAdvertRequest rewardedAdverRequest = new BeanRewardedAdvertRequest(AdvertZones.RUN_REFRESH_REQUEST, 
                m_localisationData.AdvertLoading, m_localisationData.NoAdvertSorry, m_localisationData.AdvertNotAvailable, false, null, OnAdFail, null, 
                OnWatchedAdSuccessfully, OnAdFail, null, true);
            AdvertManager.Instance.RequestAdvert(rewardedAdverRequest);
        }
        else
        {
            // Audio was never muted on this path, but the success handler still sends the unmute
            // message.
            OnWatchedAdSuccessfully();
        }
    }

    private void OnAdFail()
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", true);
    }

    private void OnWatchedAdSuccessfully()
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", true);
        if (m_watchedAdSuccessfully != null)
        {
            m_watchedAdSuccessfully(m_craftablePowerUpContainer);
        }
        AnalyticsHelper.Instance.LogRewardedAdComplete(AdvertZones.ADD_BOOSTER);
    }
}
