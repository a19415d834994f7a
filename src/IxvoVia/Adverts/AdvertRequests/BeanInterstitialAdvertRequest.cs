/*
 * Lets a caller ask for an interstitial to show before it has loaded. A ShowAd call while
 * REQUESTING only sets ShowOnSuccess, so the base OnAdLoaded calls ShowAd again, now in
 * REQUESTED_AD_READY, which shows it. In any other state ShowAd does nothing. The loading popup's
 * config is kept so the request can close that popup again.
 */
using IxvoVia.PopupManager;
using System;
using UnityEngine;

namespace IxvoVia.Adverts.AdvertRequests
{
    /// <summary>
    /// An interstitial asked for ahead of time and shown when ShowAd is called. One not loaded yet
    /// then shows as soon as it loads, behind a loading popup when a_showLoadingPopup is true.
    /// </summary>
    public class BeanInterstitialAdvertRequest : AbstractAdvertRequest
    {
        private PopUpConfig m_adLoadingPromptConfig;

        private string m_advertLoadingText;

        private bool m_showLoadingPopup;

        public BeanInterstitialAdvertRequest(string a_advertZone, string a_advertLoadingText, bool a_showOnSuccess, Action a_onAdLoadSuccess, Action a_onAdLoadFailure, Action a_onShowAd, Action a_onAdCompleted, Action a_onAdFailedToComplete, bool a_showLoadingPopup)
        {
            base.CurrentAdvertZone = a_advertZone;
            base.CurrentAdvertRequestState = AdvertRequestState.INIT;
            base.CurrentAdvertZoneConfig = AdvertManager.Instance.GetAdvertZoneConfig(a_advertZone);
            m_advertLoadingText = a_advertLoadingText;
            m_showLoadingPopup = a_showLoadingPopup;
            base.ShowOnSuccess = a_showOnSuccess;
            base.ShouldRequestAd = true;
            OnAdLoadSuccess += a_onAdLoadSuccess;
            OnAdLoadFailure += a_onAdLoadFailure;
            OnShowAd += a_onShowAd;
            OnAdCompleted += a_onAdCompleted;
            OnAdFailedToComplete += a_onAdFailedToComplete;
            // These are added after the caller's handlers, so the loading popup closes after those
            // have run, whether the advert starts showing or fails to load.
            OnShowAd += new Action(ClearWaitingForAdPopup);
            OnAdLoadFailure += new Action(ClearWaitingForAdPopup);
        }

        public override void ShowAd()
        {
            switch (base.CurrentAdvertRequestState)
            {
            case AdvertRequestState.REQUESTING:
                base.ShowOnSuccess = true;
                if (m_showLoadingPopup)
                {
                    ShowWaitingPopup();
                }
                break;
            case AdvertRequestState.REQUESTED_AD_READY:
                base.ShowAd();
                // This is set after base.ShowAd, so the OnShowAd handlers still see the time of
                // the previous advert.
                AdvertHelper.LastShownAdvertTime = Time.realtimeSinceStartup;
                break;
            }
        }

        private void ShowWaitingPopup()
        {
            m_adLoadingPromptConfig = new PopUpConfig();
            m_adLoadingPromptConfig.SetTitleText(string.Empty);
            m_adLoadingPromptConfig.SetBodyText(m_advertLoadingText);
            m_adLoadingPromptConfig.m_dressingType = PopupDressingType.ADVERT_LOADING_POPUP;
            m_adLoadingPromptConfig.m_priority = PopUpPriority.LOW;
            // There is no tap-outside option. Closing by the button or the back key hides only the
            // popup: ShowOnSuccess stays true, so the advert still shows once it loads.
            m_adLoadingPromptConfig.m_closingOptions = (PopUpClosingOption.TAP_CLOSE_BUTTON | PopUpClosingOption.BACK_OR_ESCAPE_KEY);
            PopUpManager.Instance.OpenPopUp(m_adLoadingPromptConfig);
        }

        private void ClearWaitingForAdPopup()
        {
            // This is null until a waiting popup has been opened. PopUpManager leaves alone a
            // popup that is neither shown nor queued, so closing one already closed does nothing.
            if (m_adLoadingPromptConfig != null)
            {
                PopUpManager.Instance.ClosePopUp(m_adLoadingPromptConfig);
            }
        }
    }
}
