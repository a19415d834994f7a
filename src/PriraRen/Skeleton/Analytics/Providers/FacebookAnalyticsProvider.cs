/*
 * Forwards analytics calls to the Facebook SDK's app event logging and drops them while
 * FB.IsInitialized is false. Predefined events are looked up in a static table that maps some
 * event types to Facebook's standard event names or to the purchase call, and any other type is
 * sent under its enum name. Purchase events whose validation_state is not "VALID" are discarded
 * before the SDK is called. SetUserProperty and UpdateScreen do nothing here.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using PriraRen.Skeleton.Analytics.Abstract;
using UnityEngine;

namespace PriraRen.Skeleton.Analytics.Providers
{

	public class FacebookAnalyticsProvider : AbstractAnalyticsProvider
	{
		/// <summary>
		/// Built once per type; each entry gets the caller's dictionary unchanged, so keys such as
		/// fb_num_items are also sent as ordinary parameters.
		/// </summary>
		private static readonly Dictionary<PredefinedEvent, Action<Dictionary<string, object>>> s_predefinedEventActionMap = InitializeEventActionMap();

		public override void Init()
		{

		}

		public override void LogEvent(string a_eventName)
		{
			// Events logged before the SDK is initialised are dropped, not queued.
			if (FB.IsInitialized)
			{
				FB.LogAppEvent(a_eventName);
			}
		}

		public override void LogEvent(string a_eventName, Dictionary<string, object> a_parameters)
		{
			if (FB.IsInitialized)
			{
				FB.LogAppEvent(a_eventName, null, a_parameters);
			}
		}

		public override void LogEvent(PredefinedEvent a_eventType, Dictionary<string, object> a_parameters)
		{
			// If the parameters file has the validation_state key, check for the "VALID" state. Only log valid purchases
			if (a_eventType == PredefinedEvent.EventEcommercePurchase)
			{
				// A purchase without this key is still logged; only a present, non-"VALID" value
				// stops it.
				if (a_parameters.ContainsKey("validation_state"))
				{
					string vs = (string)a_parameters["validation_state"];
					if (vs != "VALID")
					{
						return;
					}
				}
			}
			
			if (FB.IsInitialized)
			{
				// For example, EventTutorialComplete is sent as "fb_mobile_tutorial_completion",
				// while an unmapped type such as EventSearch is sent under the name "EventSearch".
				if (s_predefinedEventActionMap.ContainsKey(a_eventType))
				{
					s_predefinedEventActionMap[a_eventType].Invoke(a_parameters);
				}
				else
				{
					FB.LogAppEvent(a_eventType.ToString(), null, a_parameters);
				}
			}
		}

		public override void SetUserProperty(string a_userPropertyName, string a_userPropertyValue)
		{
			// Not implemented
		}

		public override void UpdateScreen(string a_screenName, string a_screenArea, string a_screenId, bool a_logChange = false)
		{
			// Not implemented
		}

		private static Dictionary<PredefinedEvent, Action<Dictionary<string, object>>> InitializeEventActionMap()
		{
			// Event conversion
			return new Dictionary<PredefinedEvent, Action<Dictionary<string, object>>>
			{
				{
					PredefinedEvent.EventEcommercePurchase,
					(a_parameters) =>
					{
						// Falls back to 0 when fb_num_items is absent and to "N/A" when
						// fb_currency is absent; both go into LogPurchase's first two arguments.
						var numItems = a_parameters.ContainsKey("fb_num_items") ? ((float) a_parameters["fb_num_items"]) : 0;
						var currency = a_parameters.ContainsKey("fb_currency") ? ((string) a_parameters["fb_currency"]) : "N/A";
						FB.LogPurchase(numItems, currency, a_parameters);
					}
				},
				{
					PredefinedEvent.EventCompletedRegistration,
					(a_parameters) =>
					{
						FB.LogAppEvent("fb_mobile_complete_registration", parameters: a_parameters);
					}
				},
				{
					PredefinedEvent.EventTutorialComplete,
					(a_parameters) =>
					{
						FB.LogAppEvent("fb_mobile_tutorial_completion", parameters: a_parameters);
					}
				},
				{
					PredefinedEvent.EventLevelUp,
					(a_parameters) =>
					{
						FB.LogAppEvent("fb_mobile_level_achieved", parameters: a_parameters);
					}
				},
				{
					PredefinedEvent.EventBeginCheckout,
					(a_parameters) =>
					{
						// fb_num_items, or 0 when absent, is passed as LogAppEvent's value-to-sum
						// argument.
						var numItems = a_parameters.ContainsKey("fb_num_items") ? ((float) a_parameters["fb_num_items"]) : 0;
						FB.LogAppEvent("fb_mobile_initiated_checkout", numItems, a_parameters);
					}
				}
			};
		}
	}
}
