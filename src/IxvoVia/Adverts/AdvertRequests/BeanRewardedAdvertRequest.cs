/*
 * Drives a rewarded ad request through popups: a low-priority waiting popup is shown while the ad
 * loads, and it is closed when the ad shows, completes, fails to complete or fails to load.
 * ShowAdWhenReady is the entry point, and the constructor calls it unless a_activatePopupOnInit is
 * false. It subscribes the popup and show handlers to the base class events, then acts on the
 * request's current state. A failed or unavailable ad opens a failure popup instead. ShowAd is
 * hooked to load success but proceeds only while the state is REQUESTED_AD_READY.
 */
using IxvoVia.PopupManager;
using System;
using UnityEngine;

namespace IxvoVia.Adverts.AdvertRequests
{
	public class BeanRewardedAdvertRequest : AbstractAdvertRequest
	{
		private enum RewardedAdRequestState
		{
			AWAKE = 0,
			READY = 1
		}

		/// <summary>
		/// Config of the waiting popup; it stays null until ShowWaitingPopup runs, which is why
		/// ClearWaitingForAdPopup checks it.
		/// </summary>
		private PopUpConfig m_adLoadingPromptConfig;

		/// <summary>
		/// Guard so that the handlers are subscribed and a popup is opened at most once per
		/// request.
		/// </summary>
		private bool m_setShowAdWhenReady;

		private string m_advertLoadingText;

		private string m_advertLoadFailedTitleText;

		private string m_advertLoadFailedBodyText;

		public event Action OnShowAdPressed;

		/// <summary>
		/// Adding a null callback to an event leaves that event unchanged, so every callback
		/// parameter may be omitted.
		/// </summary>
		public BeanRewardedAdvertRequest(string a_advertZone, string a_advertLoadingText, string a_advertLoadFailedTitleText, string a_advertLoadFailedBodyText, bool a_showOnSuccess = false, Action a_onAdLoadSuccess = null, Action a_onAdLoadFailure = null, Action a_onShowAd = null, Action a_onAdCompleted = null, Action a_onAdFailedToComplete = null, Action a_onShowAdPressed = null, bool a_activatePopupOnInit = true)
		{
			base.CurrentAdvertZone = a_advertZone;
			base.CurrentAdvertRequestState = AdvertRequestState.INIT;
			base.CurrentAdvertZoneConfig = AdvertManager.Instance.GetAdvertZoneConfig(a_advertZone);
			m_advertLoadingText = a_advertLoadingText;
			m_advertLoadFailedTitleText = a_advertLoadFailedTitleText;
			m_advertLoadFailedBodyText = a_advertLoadFailedBodyText;
			base.ShowOnSuccess = a_showOnSuccess;
			base.ShouldRequestAd = true;
			OnAdLoadSuccess += a_onAdLoadSuccess;
			OnAdLoadFailure += a_onAdLoadFailure;
			OnShowAd += a_onShowAd;
			OnAdCompleted += a_onAdCompleted;
			OnAdFailedToComplete += a_onAdFailedToComplete;
			this.OnShowAdPressed += a_onShowAdPressed;
			if (a_activatePopupOnInit)
			{
				ShowAdWhenReady();
			}
		}

		public void ShowAdWhenReady()
		{
			if (!m_setShowAdWhenReady)
			{
				m_setShowAdWhenReady = true;
				if (this.OnShowAdPressed != null)
				{
					this.OnShowAdPressed();
				}
				// These handlers are added after the constructor's callbacks, so the caller's
				// callbacks run first when each event fires.
				OnShowAd += new Action(ClearWaitingForAdPopup);
				OnAdLoadFailure += new Action(ClearWaitingForAdPopup);
				OnAdLoadFailure += new Action(ShowPopupAdNotAvailable);
				OnAdLoadSuccess += new Action(ShowAd);
				OnAdCompleted += new Action(ClearWaitingForAdPopup);
				OnAdFailedToComplete += new Action(ClearWaitingForAdPopup);
				// A ready ad still opens the waiting popup before showing, so the subscribed
				// handlers have a popup to close. In the default case, the load-success handler
				// calls ShowAd later.
				switch (base.CurrentAdvertRequestState)
				{
				case AdvertRequestState.REQUESTED_AD_READY:
					ShowWaitingPopup();
					ShowAd();
					break;
				case AdvertRequestState.REQUESTED_AD_FAILED:
				case AdvertRequestState.AD_NOT_AVAILABLE:
					ShowPopupAdNotAvailable();
					break;
				default:
					ShowWaitingPopup();
					break;
				}
			}
		}

		public override void ShowAd()
		{
			// Moving to SHOWING_AD makes any repeat call, such as a later load-success event, do
			// nothing.
			if (base.CurrentAdvertRequestState == AdvertRequestState.REQUESTED_AD_READY)
			{
				base.CurrentAdvertRequestState = AdvertRequestState.SHOWING_AD;
				AdvertManager.Instance.ShowAd(this);
				// Records the show time as real seconds since startup, which time scaling does not
				// affect.
				AdvertHelper.LastShownAdvertTime = Time.realtimeSinceStartup;
				OnAdShown();
			}
		}

		private void ShowWaitingPopup()
		{
			m_adLoadingPromptConfig = new PopUpConfig();
			m_adLoadingPromptConfig.SetTitleText(string.Empty);
			m_adLoadingPromptConfig.SetBodyText(m_advertLoadingText);
			m_adLoadingPromptConfig.m_dressingType = PopupDressingType.ADVERT_LOADING_POPUP;
			m_adLoadingPromptConfig.m_priority = PopUpPriority.LOW;
			// The waiting popup can be closed by its button or the back key, but not by tapping
			// outside it.
			m_adLoadingPromptConfig.m_closingOptions = (PopUpClosingOption.TAP_CLOSE_BUTTON | PopUpClosingOption.BACK_OR_ESCAPE_KEY);
			PopUpManager.Instance.OpenPopUp(m_adLoadingPromptConfig);
		}

		private void ClearWaitingForAdPopup()
		{
			if (m_adLoadingPromptConfig != null)
			{
				PopUpManager.Instance.ClosePopUp(m_adLoadingPromptConfig);
			}
		}

		private void ShowPopupAdNotAvailable()
		{
			PopUpConfig popUpConfig = new PopUpConfig();
			popUpConfig.SetTitleText(m_advertLoadFailedTitleText);
			popUpConfig.SetBodyText(m_advertLoadFailedBodyText);
			popUpConfig.m_dressingType = PopupDressingType.GENERIC_SMALL_POPUP;
			popUpConfig.m_priority = PopUpPriority.MEDIUM;
			popUpConfig.m_closingOptions = (PopUpClosingOption.TAP_CLOSE_BUTTON | PopUpClosingOption.TAP_OUTSIDE_POPUP | PopUpClosingOption.BACK_OR_ESCAPE_KEY);
			// When this is reached directly from a failed or unavailable state, no waiting popup
			// has been opened and m_adLoadingPromptConfig is still null.
			PopUpManager.Instance.OpenPopUp(popUpConfig, m_adLoadingPromptConfig);
		}
	}
}
