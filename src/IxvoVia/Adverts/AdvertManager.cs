using System.Collections.Generic;
using FyberPlugin;
using IxvoVia.Adverts.AdvertRequests;
using PriraRen.Skeleton;

namespace IxvoVia.Adverts
{
    /// <summary>
    /// Loads and shows the adverts the game's zones ask for through AdManager, and tells each
    /// request how its advert went. One rewarded video and one interstitial are asked for at a time:
    /// a new request of a kind takes the place of the last.
    /// </summary>
    public class AdvertManager
    {
        #region Variables

        private static AdvertManager s_instance;

        private readonly Dictionary<string, AdvertZoneConfig> m_advertZoneConfigs = new Dictionary<string, AdvertZoneConfig>
        {
            { AdvertZones.ADD_BOOSTER, new AdvertZoneConfig(AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.Default) },
            { AdvertZones.DOUBLE_LOOT, new AdvertZoneConfig(AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.Default) },
            { AdvertZones.GAME_CONTINUE, new AdvertZoneConfig(AdvertTypeEnum.INTERSTITIAL, AdvertTagEnum.Default) },
            { AdvertZones.GAME_OVER, new AdvertZoneConfig(AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.Default) },
            { AdvertZones.RUN_REFRESH_REQUEST, new AdvertZoneConfig(AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.Default) },
            { AdvertZones.SHOP_LOOT, new AdvertZoneConfig(AdvertTypeEnum.REWARDED_VIDEO, AdvertTagEnum.Default) }
        };

        private AdManager m_adManager;

        private AbstractAdvertRequest m_rewardedVideoRequest;

        private AbstractAdvertRequest m_interstitialRequest;

        public static AdvertManager Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new AdvertManager();
                }
                return s_instance;
            }
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Null for a zone that has no config.
        /// </summary>
        public AdvertZoneConfig GetAdvertZoneConfig(string a_advertZone)
        {
            AdvertZoneConfig temp_config;
            m_advertZoneConfigs.TryGetValue(a_advertZone, out temp_config);
            return temp_config;
        }

        /// <summary>
        /// The zone's tag, as text, is the placement asked for.
        /// </summary>
        public void RequestAdvert(AbstractAdvertRequest a_request)
        {
            ListenTo(AdManager.Instance);
            if (!a_request.ShouldRequestAd)
            {
                return;
            }
            a_request.OnAdRequested();
            string temp_placementID = a_request.CurrentAdvertZoneConfig.m_advertTag.ToString();
            if (a_request.CurrentAdvertZoneConfig.m_advertType == AdvertTypeEnum.INTERSTITIAL)
            {
                m_interstitialRequest = a_request;
                m_adManager.RequestInterstitialAd(temp_placementID);
            }
            else
            {
                m_rewardedVideoRequest = a_request;
                m_adManager.RequestRewardedVideoAd(temp_placementID);
            }
        }

        /// <summary>
        /// Starts the advert AdManager holds for the request's kind.
        /// </summary>
        public void ShowAd(AbstractAdvertRequest a_request)
        {
            if (a_request.CurrentAdvertZoneConfig.m_advertType == AdvertTypeEnum.INTERSTITIAL)
            {
                m_adManager.StartInterstitialAd();
            }
            else
            {
                m_adManager.StartRewardedVideoAd();
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// AdManager raises nothing when an interstitial closes, so that comes from the SDK itself.
        /// </summary>
        private AdvertManager()
        {
            FyberCallback.AdFinished += AdFinishedEventHandler;
        }

        /// <summary>
        /// AdManager's instance can change (its Init takes the place of one made earlier, and a new
        /// one is made when it is gone), so the events are heard from the one there is when an
        /// advert is asked for.
        /// </summary>
        private void ListenTo(AdManager a_adManager)
        {
            if (m_adManager == a_adManager)
            {
                return;
            }
            if (m_adManager != null)
            {
                m_adManager.OnAdRequestFailure -= AdRequestFailureEventHandler;
                m_adManager.OnRewardedVideoAvailable -= RewardedVideoAvailableEventHandler;
                m_adManager.OnRewardedVideoNotAvailable -= RewardedVideoNotAvailableEventHandler;
                m_adManager.OnInterstitialAvailable -= InterstitialAvailableEventHandler;
                m_adManager.OnInterstitialNotAvailable -= InterstitialNotAvailableEventHandler;
                m_adManager.OnRewardedAdCompletedSuccessfully -= RewardedAdCompletedEventHandler;
                m_adManager.OnRewardedAdNotCompleted -= RewardedAdNotCompletedEventHandler;
            }
            m_adManager = a_adManager;
            m_adManager.OnAdRequestFailure += AdRequestFailureEventHandler;
            m_adManager.OnRewardedVideoAvailable += RewardedVideoAvailableEventHandler;
            m_adManager.OnRewardedVideoNotAvailable += RewardedVideoNotAvailableEventHandler;
            m_adManager.OnInterstitialAvailable += InterstitialAvailableEventHandler;
            m_adManager.OnInterstitialNotAvailable += InterstitialNotAvailableEventHandler;
            m_adManager.OnRewardedAdCompletedSuccessfully += RewardedAdCompletedEventHandler;
            m_adManager.OnRewardedAdNotCompleted += RewardedAdNotCompletedEventHandler;
        }

        /// <summary>
        /// The failure names no kind of advert, so both requests hear it; one that is not waiting
        /// for its advert takes no notice.
        /// </summary>
        private void AdRequestFailureEventHandler()
        {
            if (m_rewardedVideoRequest != null)
            {
                m_rewardedVideoRequest.OnAdLoadFailed(AbstractAdvertRequest.AdvertRequestState.REQUESTED_AD_FAILED);
            }
            if (m_interstitialRequest != null)
            {
                m_interstitialRequest.OnAdLoadFailed(AbstractAdvertRequest.AdvertRequestState.REQUESTED_AD_FAILED);
            }
        }

        private void RewardedVideoAvailableEventHandler()
        {
            if (m_rewardedVideoRequest != null)
            {
                m_rewardedVideoRequest.OnAdLoaded();
            }
        }

        private void RewardedVideoNotAvailableEventHandler()
        {
            if (m_rewardedVideoRequest != null)
            {
                m_rewardedVideoRequest.OnAdLoadFailed(AbstractAdvertRequest.AdvertRequestState.AD_NOT_AVAILABLE);
            }
        }

        private void InterstitialAvailableEventHandler()
        {
            if (m_interstitialRequest != null)
            {
                m_interstitialRequest.OnAdLoaded();
            }
        }

        private void InterstitialNotAvailableEventHandler()
        {
            if (m_interstitialRequest != null)
            {
                m_interstitialRequest.OnAdLoadFailed(AbstractAdvertRequest.AdvertRequestState.AD_NOT_AVAILABLE);
            }
        }

        private void RewardedAdCompletedEventHandler()
        {
            if (m_rewardedVideoRequest != null)
            {
                m_rewardedVideoRequest.OnAdFinished(true);
            }
        }

        private void RewardedAdNotCompletedEventHandler()
        {
            if (m_rewardedVideoRequest != null)
            {
                m_rewardedVideoRequest.OnAdFinished(false);
            }
        }

        /// <summary>
        /// An interstitial counts as completed when it closes with status OK.
        /// </summary>
        private void AdFinishedEventHandler(AdResult a_result)
        {
            if (a_result.AdFormat == AdFormat.INTERSTITIAL && m_interstitialRequest != null)
            {
                m_interstitialRequest.OnAdFinished(a_result.Status == AdStatus.OK);
            }
        }

        #endregion
    }
}
