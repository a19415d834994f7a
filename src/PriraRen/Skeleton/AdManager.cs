/*
 * Wraps the Fyber ad SDK in one Unity component that requests, caches and shows offer-wall,
 * interstitial, rewarded-video and banner ads, and passes user segmentation data to the SDK's User
 * API. Init starts the SDK with the Android app ID and security token from app settings, and
 * OnEnable and OnDisable attach and detach the FyberCallback handlers. A Request call asks the SDK
 * for an ad. The availability handler stores the returned Ad for its format and raises a C# event.
 * A later Start call shows the stored ad, and the offer-wall, interstitial and rewarded-video
 * Start calls then clear it.
 */
using GDPR_Manager;
using FyberPlugin;
using UnityEngine;
using System;

namespace PriraRen.Skeleton
{
    public class AdManager : AbstractBootInstance, IxvoVia.Adverts.Interface.ISegmentationData
    {
        /// <summary>
        /// Set by Init or created lazily by Instance. When Init runs on a component, it overwrites
        /// whatever the getter stored.
        /// </summary>
        private static AdManager s_wrapperInstance;

        /// <summary>
        /// Copied into each rewarded-video request when it is built. It is false until
        /// IsUserNotifiedAfterCompletedRewardedVideo sets it.
        /// </summary>
        private bool m_rewardedVidNotification = false;
        /// <summary>
        /// Copied into each offer-wall request through CloseOnRedirect. It is false until
        /// IsOfferWallClosedAfterUserClicksOnOffer sets it.
        /// </summary>
        private bool m_closeOfferWallOnRedirect = false;

        /// <summary>
        /// Ads cached from AdAvailable, one per format; null means nothing is ready to start. Each
        /// is cleared when the SDK reports the format not available, when the SDK reports it
        /// started, or right after the matching Start call.
        /// </summary>
        private Ad m_offerWallAd;
        private Ad m_interstitialAd;
        private Ad m_rewardedVideoAd;
        /// <summary>
        /// The banner is not cleared by starting it. Only RemoveBannerAd or a banner not-available
        /// callback drops it, so it can be started, hidden and shown again.
        /// </summary>
        private BannerAd m_bannerAd;

        #region EventHandlers
        /// <summary>
        /// All events carry no arguments, so subscribers learn only which case happened. Each one
        /// is raised only when it has at least one subscriber.
        /// </summary>
        public delegate void AdRequestResultEventHandler();
        public event AdRequestResultEventHandler OnAdRequestFailure;
        public event AdRequestResultEventHandler OnRewardedVideoAvailable, OnRewardedVideoNotAvailable;
        public event AdRequestResultEventHandler OnOfferWallAvailable, OnOfferWallNotAvailable;
        public event AdRequestResultEventHandler OnInterstitialAvailable, OnInterstitialNotAvailable;
        public event AdRequestResultEventHandler OnBannerAvailable, OnBannerNotAvailable;

        public delegate void AdEngagementEventHandler();
        /// <summary>
        /// Raised only from AdFinishedEventHandler for rewarded videos, and exactly one of the two
        /// fires per finished video.
        /// </summary>
        public event AdEngagementEventHandler OnRewardedAdCompletedSuccessfully, OnRewardedAdNotCompleted;

        public delegate void BannerAdEventHandler();
        public event BannerAdEventHandler OnBannerClicked, OnBannerError, OnBannerRedirectsUserFromApp;

        #endregion

        #region Public Methods
        /// <summary>
        /// If no instance exists yet, this creates a new GameObject with this component. Unity then
        /// runs OnEnable, which subscribes the callbacks. The getter does not call Init, so the SDK
        /// is not started by this path.
        /// </summary>
        public static AdManager Instance
        {
            get
            {
                if (s_wrapperInstance == null)
                {
                    s_wrapperInstance = new GameObject(nameof(AdManager)).AddComponent<AdManager>();
                }

                return s_wrapperInstance;
            }
        }

        /// <summary>
        /// Write-only. The value is read when a request is built, so set it before calling
        /// RequestRewardedVideoAd.
        /// </summary>
        public bool IsUserNotifiedAfterCompletedRewardedVideo
        {
            set
            {
                m_rewardedVidNotification = value;
            }
        }

        /// <summary>
        /// Write-only. Set it before RequestOfferWallAd, since the value is read when that request
        /// is built.
        /// </summary>
        public bool IsOfferWallClosedAfterUserClicksOnOffer
        {
            set
            {
                m_closeOfferWallOnRedirect = value;
            }
        }

        /// <summary>
        /// Enables SDK logging, takes the singleton slot for this instance, then starts Fyber with
        /// the Android credentials. IsBootFinished is set right after Start returns, without
        /// waiting for any SDK callback.
        /// </summary>
        public override void Init()
        {
            FyberLogger.EnableLogging(true);
            s_wrapperInstance = this;

            Fyber.With(AppConfigManager.GlobalAppSettingsInstance.fyber.m_androidFyberAppID)
                .WithSecurityToken(AppConfigManager.GlobalAppSettingsInstance.fyber.m_androidFyberSecurityToken)
                .Start();
            IsBootFinished = true;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Subscribes every SDK callback used here. OnDisable removes the same set, so a disabled
        /// component gets no calls and the handlers are not added twice when it is re-enabled.
        /// </summary>
        private void OnEnable()
        {
            FyberCallback.NativeError += FyberNativeExceptionEventHandler;

            FyberCallback.AdAvailable += AdAvailableEventHandler;
            FyberCallback.AdNotAvailable += AdNotAvailableEventHandler;

            FyberCallback.RequestFail += FailedRequestEventHandler;

            FyberCallback.AdStarted += AdStartedEventHandler;
            FyberCallback.AdFinished += AdFinishedEventHandler;

            FyberCallback.BannerAdClicked += BannerClickedEventHandler;
            FyberCallback.BannerAdError += BannerErrorEventHandler;
            FyberCallback.BannerAdLeftApplication += BannerUserRedirectEventHandler;
        }

        private void OnDisable()
        {
            FyberCallback.NativeError -= FyberNativeExceptionEventHandler;

            FyberCallback.AdAvailable -= AdAvailableEventHandler;
            FyberCallback.AdNotAvailable -= AdNotAvailableEventHandler;

            FyberCallback.RequestFail -= FailedRequestEventHandler;

            FyberCallback.AdStarted -= AdStartedEventHandler;
            FyberCallback.AdFinished -= AdFinishedEventHandler;

            FyberCallback.BannerAdClicked -= BannerClickedEventHandler;
            FyberCallback.BannerAdError -= BannerErrorEventHandler;
            FyberCallback.BannerAdLeftApplication -= BannerUserRedirectEventHandler;
        }

        private void ActivateSDKs()
        {
            bool gdprAccepted = GDPRStateManager.GetPlayerPrivacyPolicyAcceptedState();

            string appId = string.Empty;
            string token = string.Empty;

            appId = AppConfigManager.GlobalAppSettingsInstance.fyber.m_androidFyberAppID;
            token = AppConfigManager.GlobalAppSettingsInstance.fyber.m_androidFyberSecurityToken;
        }

        private void FyberNativeExceptionEventHandler(string a_message)
        {
            GCDebug.Log("Fyber native exeption! Details: " + a_message);
        }

        /// <summary>
        /// Stores the Ad in the field for its format, replacing any earlier one, then raises that
        /// format's available event. For BANNER the cast uses as, so m_bannerAd becomes null if the
        /// object is not a BannerAd. Other formats are only logged.
        /// </summary>
        private void AdAvailableEventHandler(Ad a_ad)
        {
            GCDebug.Log(a_ad.AdFormat + " Ad is available for the " + a_ad.PlacementId + " placement");

            switch (a_ad.AdFormat)
            {
                case AdFormat.OFFER_WALL:
                    m_offerWallAd = a_ad;
                    if (OnOfferWallAvailable != null)
                    {
                        OnOfferWallAvailable();
                    }
                    break;

                case AdFormat.INTERSTITIAL:
                    m_interstitialAd = a_ad;
                    if (OnInterstitialAvailable != null)
                    {
                        OnInterstitialAvailable();
                    }
                    break;

                case AdFormat.REWARDED_VIDEO:
                    m_rewardedVideoAd = a_ad;
                    if (OnRewardedVideoAvailable != null)
                    {
                        OnRewardedVideoAvailable();
                    }
                    break;

                case AdFormat.BANNER:
                    m_bannerAd = a_ad as BannerAd;
                    if (OnBannerAvailable != null)
                    {
                        OnBannerAvailable();
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears the cached ad for the format, so a later Start call only logs instead of using an
        /// older ad. It then raises the matching not-available event.
        /// </summary>
        private void AdNotAvailableEventHandler(AdFormat a_adFormat)
        {
            GCDebug.Log(a_adFormat + " Ad not currently available");

            switch (a_adFormat)
            {
                case AdFormat.OFFER_WALL:
                    m_offerWallAd = null;
                    if (OnOfferWallNotAvailable != null)
                    {
                        OnOfferWallNotAvailable();
                    }
                    break;
                case AdFormat.INTERSTITIAL:
                    m_interstitialAd = null;
                    if (OnInterstitialNotAvailable != null)
                    {
                        OnInterstitialNotAvailable();
                    }
                    break;

                case AdFormat.REWARDED_VIDEO:
                    m_rewardedVideoAd = null;
                    if (OnRewardedVideoNotAvailable != null)
                    {
                        OnRewardedVideoNotAvailable();
                    }
                    break;

                case AdFormat.BANNER:
                    m_bannerAd = null;
                    if (OnBannerNotAvailable != null)
                    {
                        OnBannerNotAvailable();
                    }
                    break;
            }
        }

        /// <summary>
        /// The failure carries no format, so the single OnAdRequestFailure event covers every ad
        /// type.
        /// </summary>
        private void FailedRequestEventHandler(RequestError a_error)
        {
            GCDebug.Log("Ad request failed! Details: " + a_error.Description);
            if (OnAdRequestFailure != null)
            {
                OnAdRequestFailure();
            }
        }

        /// <summary>
        /// Drops the cached ad once the SDK reports it started, so the same ad cannot be started
        /// again. Banners have no case here and keep their reference.
        /// </summary>
        private void AdStartedEventHandler(Ad a_ad)
        {
            GCDebug.Log(a_ad.AdFormat + " Ad started for " + a_ad.PlacementId + " placement");
            switch (a_ad.AdFormat)
            {
                case AdFormat.OFFER_WALL:
                    m_offerWallAd = null;
                    break;

                case AdFormat.INTERSTITIAL:
                    m_interstitialAd = null;
                    break;

                case AdFormat.REWARDED_VIDEO:
                    m_rewardedVideoAd = null;
                    break;
            }
        }

        /// <summary>
        /// Only rewarded videos raise events. A reward needs Status OK and Message exactly
        /// "CLOSE_FINISHED"; Status OK with any other message raises OnRewardedAdNotCompleted.
        /// Offer-wall and interstitial results are only logged.
        /// </summary>
        private void AdFinishedEventHandler(AdResult a_result)
        {
            GCDebug.Log(a_result.AdFormat + " Ad finished. \nResult Status: " + a_result.Status + "\nMessage: " + a_result.Message);
            switch (a_result.AdFormat)
            {
                case AdFormat.OFFER_WALL:
                    break;

                case AdFormat.REWARDED_VIDEO:

                    if (a_result.Message == "CLOSE_FINISHED"
                        && a_result.Status == AdStatus.OK)
                    {
                        GCDebug.Log("Rewarded Video completed by user. Dispense reward to user");
                        if (OnRewardedAdCompletedSuccessfully != null)
                        {
                            OnRewardedAdCompletedSuccessfully();
                        }
                    }
                    else
                    {
                        GCDebug.Log("Rewarded Video was interrupted/failed. No reward");
                        if (OnRewardedAdNotCompleted != null)
                        {
                            OnRewardedAdNotCompleted();
                        }
                    }
                    break;

                case AdFormat.INTERSTITIAL:
                    break;
            }
        }

        private void BannerClickedEventHandler(BannerAd a_banner)
        {
            GCDebug.Log("User clicked banner.");
            if (OnBannerClicked != null)
            {
                OnBannerClicked();
            }
        }

        private void BannerErrorEventHandler(BannerAd a_banner, string a_errMsg)
        {
            GCDebug.Log("Error occoured in processing " + a_banner.PlacementId + ", error message: " + a_errMsg);
            if (OnBannerError != null)
            {
                OnBannerError();
            }
        }

        private void BannerUserRedirectEventHandler(BannerAd a_banner)
        {
            GCDebug.Log("User has left the app by clicking banner ad.");
            if (OnBannerRedirectsUserFromApp != null)
            {
                OnBannerRedirectsUserFromApp();
            }
        }

        /// <summary>
        /// Returns at once. The outcome comes back later through the AdAvailable, AdNotAvailable or
        /// RequestFail handlers, and AdAvailable fills m_interstitialAd.
        /// </summary>
        public void RequestInterstitialAd(string a_placementID)
        {
            GCDebug.Log("Requesting Interstitial Ad for " + a_placementID + " placement");

            InterstitialRequester
                .Create()
                .WithPlacementId(a_placementID)
                .Request();
        }

        public void RequestRewardedVideoAd(string a_placementID)
        {
            GCDebug.Log("Requesting Rewarded Video for " + a_placementID + " placement");

            // Uses the notification flag as it stands now; changing it after this call does not
            // alter this request.
            RewardedVideoRequester.Create()
                                .NotifyUserOnCompletion(m_rewardedVidNotification)
                                .WithPlacementId(a_placementID)
                                .Request();
        }

        public void RequestOfferWallAd(string a_placementID)
        {
            GCDebug.Log("Requesting Offer Wall Ad for " + a_placementID + " placement");

            // The close-on-redirect flag is read at this moment. The resulting ad arrives through
            // AdAvailableEventHandler.
            OfferWallRequester
                .Create()
                .WithPlacementId(a_placementID)
                .CloseOnRedirect(m_closeOfferWallOnRedirect)
                .Request();
        }

        public void RequestBannerAd(string a_placementID)
        {
            GCDebug.Log("Requesting Banner Ad for " + a_placementID + " placement");

            BannerRequester.Create()
                            .WithPlacementId(a_placementID)
                            .Request();
        }

        /// <summary>
        /// Same as the one-argument overload, but it asks for a given network banner size, whose
        /// width and height appear in the log.
        /// </summary>
        public void RequestBannerAd(string a_placementID, NetworkBannerSize a_bannerSize)
        {
            GCDebug.Log("Requesting " + a_bannerSize.size.width + "x" + a_bannerSize.size.height + " Banner Ad for " + a_placementID + " placement");

            BannerRequester.Create()
                            .WithPlacementId(a_placementID)
                            .WithNetworkSize(a_bannerSize)
                            .Request();
        }

        /// <summary>
        /// Shows the cached interstitial and clears it at once, so a second call with no new
        /// AdAvailable only logs. First call RequestInterstitialAd and wait for
        /// OnInterstitialAvailable.
        /// </summary>
        public void StartInterstitialAd()
        {
            if (m_interstitialAd != null)
            {
                m_interstitialAd.Start();
                m_interstitialAd = null;
            }
            else
            {
                GCDebug.Log("No ad available to show");
            }
        }

        /// <summary>
        /// Same pattern as StartInterstitialAd. The reward outcome arrives later through
        /// AdFinishedEventHandler, not from this call.
        /// </summary>
        public void StartRewardedVideoAd()
        {
            if (m_rewardedVideoAd != null)
            {
                m_rewardedVideoAd.Start();
                m_rewardedVideoAd = null;
            }
            else
            {
                GCDebug.Log("No ad available to show");
            }
        }

        /// <summary>
        /// Same pattern as StartInterstitialAd, for the cached offer wall.
        /// </summary>
        public void StartOfferWallAd()
        {
            if (m_offerWallAd != null)
            {
                m_offerWallAd.Start();
                m_offerWallAd = null;
            }
            else
            {
                GCDebug.Log("No ad available to show");
            }
        }

        /// <summary>
        /// Places the cached banner at the top and starts it, and does nothing if no banner has
        /// arrived. The banner stays cached, so the hide, show and remove methods still reach it.
        /// </summary>
        public void StartBannerAdTop()
        {
            if (m_bannerAd != null)
            {
                m_bannerAd.DisplayAtTop().Start();
            }
        }

        public void StartBannerAdBottom()
        {
            if (m_bannerAd != null)
            {
                m_bannerAd.DisplayAtBottom().Start();
            }
        }

        /// <summary>
        /// HideBannerAd and UnHideBannerAd toggle the same banner without destroying it. Both do
        /// nothing when no banner is cached.
        /// </summary>
        public void HideBannerAd()
        {
            if (m_bannerAd != null)
            {
                m_bannerAd.Hide();
            }
        }

        public void UnHideBannerAd()
        {
            if (m_bannerAd != null)
            {
                m_bannerAd.Show();
            }
        }

        /// <summary>
        /// Destroys the banner and drops the reference. A new RequestBannerAd and its AdAvailable
        /// callback are needed before any banner can start again.
        /// </summary>
        public void RemoveBannerAd()
        {
            if (m_bannerAd != null)
            {
                m_bannerAd.Destroy();
                m_bannerAd = null;
            }
        }

        /// <summary>
        /// Maps Unity reachability to the SDK's connection type. Any carrier network becomes
        /// three_g and a local area network becomes wifi. NotReachable calls nothing, so a
        /// previously set connection stays as it was.
        /// </summary>
        public void SetUserConnectionType(NetworkReachability a_networkType)
        {
            switch (a_networkType)
            {
                case NetworkReachability.NotReachable:
                    break;

                case NetworkReachability.ReachableViaCarrierDataNetwork: // 3G, 4G, 5G, 6G... etc
                    User.SetConnection(UserConnection.three_g);
                    break;

                case NetworkReachability.ReachableViaLocalAreaNetwork: // wifi
                    User.SetConnection(UserConnection.wifi);
                    break;
            }
        }

        /// <summary>
        /// This setter and the ones below pass their values straight to Fyber's User API, with no
        /// checks here.
        /// </summary>
        public void SetUserAge(int a_age)
        {
            User.SetAge(a_age);
        }

        public void SetUserLocation(double a_longitude, double a_latitude)
        {
            User.SetLocation(new Location
            {
                Long = a_longitude,
                Lat = a_latitude
            });
        }

        public void SetUserInterests(string[] a_interests)
        {
            User.SetInterests(a_interests);
        }

        public void SetUserIapActivity(bool a_userHasPurchased)
        {
            User.SetIap(a_userHasPurchased);
        }

        public void SetUserIapAmount(float a_totalAmount)
        {
            User.SetIapAmount(a_totalAmount);
        }

        public void SetUserSessionCount(int a_numberOfSessions)
        {
            User.SetNumberOfSessions(a_numberOfSessions);
        }

        /// <summary>
        /// Stored through SetPsTime, which GetUserSummary reads back as "User Created".
        /// </summary>
        public void SetUserAccountCreationTimestamp(long a_createdOn)
        {
            User.SetPsTime(a_createdOn);
        }

        public void SetUserLastSessionTimestamp(long a_lastSession)
        {
            User.SetLastSession(a_lastSession);
        }

        public void SetUserDevice(string a_device)
        {
            User.SetDevice(a_device);
        }

        public void SetUserAppVersion(string a_appVersion)
        {
            User.SetAppVersion(a_appVersion);
        }

        public void SetCustomUserSegmentationValue(string a_keyName, string a_value)
        {
            User.PutCustomValue(a_keyName, a_value);
        }

        /// <summary>
        /// Builds a text report of the User values that are set, skipping each getter that returns
        /// null. Every entry starts with a newline, and the report always ends with "End of
        /// report". A user with nothing set gives just "\nEnd of report".
        /// </summary>
        public string GetUserSummary(string[] a_customSegmentationValueKeys = null)
        {
            string summary = string.Empty;

            if (User.GetConnection() != null)
            {
                summary += "\nUser Connection: " + User.GetConnection();
            }

            if (User.GetAge() != null)
            {
                summary += "\nUser Age: " + User.GetAge();
            }

            if (User.GetLocation() != null)
            {
                summary += "\nUser Location, Lat: " + User.GetLocation().Lat + ", Long: " + User.GetLocation().Long;
            }

            if (User.GetIap() != null)
            {
                summary += "\nUser is iap purchaser?: " + User.GetIap();
            }

            if (User.GetIapAmount() != null)
            {
                summary += "\nUser total iap spend: " + User.GetIapAmount();
            }

            if (User.GetNumberOfSessions() != null)
            {
                summary += "\nUser Session Count: " + User.GetNumberOfSessions();
            }

            if (User.GetPsTime() != null)
            {
                summary += "\nUser Created: " + User.GetPsTime();
            }

            if (User.GetLastSession() != null)
            {
                summary += "\nUser's last session : " + User.GetLastSession();
            }

            if (User.GetDevice() != null)
            {
                summary += "\nUser's device: " + User.GetDevice();
            }

            if (User.GetAppVersion() != null)
            {
                summary += "\nUser's App Version: " + User.GetAppVersion();
            }

            var interests = User.GetInterests();

            // Each interest is followed by ", ", so interests {"a","b"} produce "a, b, " with a
            // trailing separator.
            if (interests != null && interests.Length > 0)
            {
                summary += "\nUser's interests: ";
                for (int i = 0; i < interests.Length; i++)
                {
                    summary += interests[i] + ", ";
                }
            }

            // Passing null skips the custom section entirely, while an empty array still prints
            // its header line. Keys are listed in array order, one line each.
            if (a_customSegmentationValueKeys != null)
            {
                summary += "\n--- Custom Segmentation Values ---";
                for (int i = 0; i < a_customSegmentationValueKeys.Length; i++)
                {
                    summary += "\nKey: " + a_customSegmentationValueKeys[i] + " Value: " + User.GetCustomValue(a_customSegmentationValueKeys[i]);
                }
            }
            summary += "\nEnd of report";

            return summary;
        }
        #endregion
    }
}
