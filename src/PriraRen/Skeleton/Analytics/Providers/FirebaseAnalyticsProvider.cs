/*
 * Sends analytics calls to Firebase Analytics. Init checks Firebase dependencies, then turns
 * collection on and registers a GDPR opt-out action that turns it off again. Dictionary parameters
 * are converted into Firebase Parameter arrays by value type, and predefined events go through a
 * static table of Firebase event names, falling back to the enum name. UpdateScreen sets the
 * current screen and keeps a rolling list of the last nine screen ids, published as the
 * session_path user property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Firebase;
using Firebase.Analytics;
using GDPR_Manager;
using PriraRen.Skeleton.Analytics.Abstract;
using UnityEngine;

namespace PriraRen.Skeleton.Analytics.Providers
{
	public class FirebaseAnalyticsProvider : AbstractAnalyticsProvider
	{
		/// <summary>
		/// Built once per type; every entry receives the already converted Parameter array.
		/// </summary>
		private static readonly Dictionary<PredefinedEvent, Action<Parameter[]>> s_predefinedEventActionMap = InitializeEventActionMap();

		/// <summary>
		/// Holds at most nine screen ids, oldest first, and is joined into session_path after every
		/// UpdateScreen call on this instance.
		/// </summary>
		private List<string> m_screenHistory = new List<string>();

		public override void Init()
		{
			// Collection is enabled and the opt-out action registered only on the true branch; the
			// other branch only logs an error.
			if (CheckDependancies())
			{
				InitializeAnalytics();
			}
			else
			{
				GCDebug.LogError("Could not resolve all Firebase dependencies");
			}
		}

		public override void LogEvent(string a_eventName)
		{
			// Unlike the Facebook provider, these calls are not gated on any initialised check.
			FirebaseAnalytics.LogEvent(a_eventName);
		}

		public override void LogEvent(string a_eventName, Dictionary<string, object> a_parameters)
		{
			FirebaseAnalytics.LogEvent(a_eventName, GetParametersArrayFromDictionary(a_parameters));
		}

		public override void LogEvent(PredefinedEvent a_eventType, Dictionary<string, object> a_parameters)
		{
			// Conversion happens before the table lookup, so mapped and unmapped event types
			// receive the same array.
			var parametersArray = GetParametersArrayFromDictionary(a_parameters);
			if (s_predefinedEventActionMap.ContainsKey(a_eventType))
			{
				s_predefinedEventActionMap[a_eventType].Invoke(parametersArray);
			}
			else
			{
				// For example EventChangeScreen has no table entry and would be sent as
				// "EventChangeScreen".
				FirebaseAnalytics.LogEvent(a_eventType.ToString(), parametersArray);
			}
		}

		public override void SetUserProperty(string a_userPropertyName, string a_userPropertyValue)
		{
			FirebaseAnalytics.SetUserProperty(a_userPropertyName, a_userPropertyValue);
		}

		/// <summary>
		/// The array is sized to the dictionary count and i fills one slot per entry in enumeration
		/// order. int, double, float and long values stay numeric; every other value becomes its
		/// ToString() text, so a boxed bool true becomes "True" and a boxed short 5 becomes "5".
		/// </summary>
		private Parameter[] GetParametersArrayFromDictionary(Dictionary<string, object> a_paramsDictionary)
		{
			var paramsArray = new Parameter[a_paramsDictionary.Count];

			var i = 0;
			foreach (var entry in a_paramsDictionary)
			{
				if (entry.Value is int)
				{
					paramsArray[i] = new Parameter(entry.Key, (int)entry.Value);
				}
				else if (entry.Value is double)
				{
					paramsArray[i] = new Parameter(entry.Key, (double)entry.Value);
				}
				else if (entry.Value is float)
				{
					paramsArray[i] = new Parameter(entry.Key, (float)entry.Value);
				}
				else if (entry.Value is long)
				{
					paramsArray[i] = new Parameter(entry.Key, (long)entry.Value);
				}
				else
				{
					paramsArray[i] = new Parameter(entry.Key, entry.Value.ToString());
				}
				i++;
			}
			return paramsArray;
		}
		private static bool CheckDependancies()
		{
			// When dependencies are unavailable it starts FixDependenciesAsync and rechecks in the
			// continuation, but returns true on both paths without waiting for that continuation,
			// so Init goes straight on to InitializeAnalytics.
			var dependencyStatus = FirebaseApp.CheckDependencies();
			if (dependencyStatus != DependencyStatus.Available)
			{
				FirebaseApp.FixDependenciesAsync().ContinueWith(a_task =>
				{
					dependencyStatus = FirebaseApp.CheckDependencies();
					return dependencyStatus == DependencyStatus.Available;
				});
			}
			return true;
		}

		/// <summary>
		/// Initialises FirebasAnalytics - must be invoked once dependencies have been resolved.
		/// </summary>
		private static void InitializeAnalytics()
		{
			// Collection is enabled first; the opt-out action registered next can later turn it
			// off through SetOptOutFirebaseAnalytics.
			FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
			
			// This will also prevent analytics from being sent when a GDPR OptOut is detected when calling SetUserConsent 
			GDPRStateManager.AddOptOutAction(SetOptOutFirebaseAnalytics);		
		}

		/// <summary>
		/// Invoked by GDPRStateManager when an opt-out is detected; it does not clear any data
		/// already logged.
		/// </summary>
		private static void SetOptOutFirebaseAnalytics()
		{
			FirebaseAnalytics.SetAnalyticsCollectionEnabled(false);
		}

		/// <summary>
		/// Most entries use the SDK's standard event constants; the rest use fixed names: level_up,
		/// in_app_purchase_started for checkout, in_app_purchase_verified for purchases,
		/// onboarding_step for tutorial completion and login for completed registration.
		/// </summary>
		private static Dictionary<PredefinedEvent, Action<Parameter[]>> InitializeEventActionMap()
		{
			// Event conversion
			return new Dictionary<PredefinedEvent, Action<Parameter[]>>
			{
				{
					PredefinedEvent.EventLevelUp,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent("level_up", a_parameters);
					}
				},
				{
					PredefinedEvent.EventAddPaymentInfo,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAddPaymentInfo, a_parameters);
					}
				},
				{
					PredefinedEvent.EventAddToCart,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAddToCart, a_parameters);
					}
				},
				{
					PredefinedEvent.EventAddToWishlist,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAddToWishlist, a_parameters);
					}
				},
				{
					PredefinedEvent.EventAppOpen,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAppOpen, a_parameters);
					}
				},
				{
					PredefinedEvent.EventBeginCheckout,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent("in_app_purchase_started", a_parameters);
					}
				},
				{
					PredefinedEvent.EventCampaignDetails,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventCampaignDetails, a_parameters);
					}
				},
				{
					PredefinedEvent.EventCheckoutProgress,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventCheckoutProgress, a_parameters);
					}
				},
				{
					PredefinedEvent.EventEarnVirtualCurrency,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventEarnVirtualCurrency, a_parameters);
					}
				},
				{
					PredefinedEvent.EventEcommercePurchase,
					(a_parameters) =>
					{
						// No validation_state check is made here, so every purchase event that
						// reaches this provider is logged.
						FirebaseAnalytics.LogEvent("in_app_purchase_verified", a_parameters);
					}
				},
				{
					PredefinedEvent.EventGenerateLead,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventGenerateLead, a_parameters);
					}
				},
				{
					PredefinedEvent.EventJoinGroup,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup, a_parameters);
					}
				},
				{
					PredefinedEvent.EventPostScore,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore, a_parameters);
					}
				},
				{
					PredefinedEvent.EventPresentOffer,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPresentOffer, a_parameters);
					}
				},
				{
					PredefinedEvent.EventPurchaseRefund,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPurchaseRefund, a_parameters);
					}
				},
				{
					PredefinedEvent.EventRemoveFromCart,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventRemoveFromCart, a_parameters);
					}
				},
				{
					PredefinedEvent.EventSearch,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSearch, a_parameters);
					}
				},
				{
					PredefinedEvent.EventSelectContent,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSelectContent, a_parameters);
					}
				},
				{
					PredefinedEvent.EventSetCheckoutOption,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSetCheckoutOption, a_parameters);
					}
				},
				{
					PredefinedEvent.EventShare,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventShare, a_parameters);
					}
				},
				{
					PredefinedEvent.EventSpendVirtualCurrency,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSpendVirtualCurrency, a_parameters);
					}
				},
				{
					PredefinedEvent.EventTutorialBegin,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialBegin, a_parameters);
					}
				},
				{
					PredefinedEvent.EventTutorialComplete,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent("onboarding_step", a_parameters);
					}
				},
				{
					PredefinedEvent.EventUnlockAchievement,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventUnlockAchievement, a_parameters);
					}
				},
				{
					PredefinedEvent.EventViewItem,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventViewItem, a_parameters);
					}
				},
				{
					PredefinedEvent.EventViewItemList,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventViewItemList, a_parameters);
					}
				},
				{
					PredefinedEvent.EventViewSearchResults,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventViewSearchResults, a_parameters);
					}
				},
				{
					PredefinedEvent.EventCompletedRegistration,
					(a_parameters) =>
					{
						FirebaseAnalytics.LogEvent("login", a_parameters);
					}
				},
			};
		}

		public override void UpdateScreen(string a_screenName, string a_screenArea, string a_screenId, bool a_logChange = false)
		{
			// The history is updated before the screen is set, so session_path already ends with
			// this screen id.
			AddScreenToHistory(a_screenId);
			Firebase.Analytics.FirebaseAnalytics.SetCurrentScreen(a_screenName, a_screenArea);
			if (a_logChange)
			{
				// Sent directly under the enum name with a single Screen_Name parameter, bypassing
				// the predefined-event table.
				FirebaseAnalytics.LogEvent(PredefinedEvent.EventChangeScreen.ToString(), new Parameter("Screen_Name", a_screenName));
			}
		}

		private void AddScreenToHistory(string a_screenId)
		{
			if (m_screenHistory.Count < 9)
			{
				m_screenHistory.Add(a_screenId);
			}
			else
			{
				m_screenHistory.RemoveAt(0);
				m_screenHistory.Add(a_screenId);
			}

			// Ids are joined with "|" and no trailing separator, so home, shop and cart give
			// "home|shop|cart".
			var pathBuilder = new StringBuilder();
			for (var i = 0; i < m_screenHistory.Count; i++)
			{
				pathBuilder.Append(m_screenHistory[i]);
				if (i < m_screenHistory.Count-1)
				{
					pathBuilder.Append("|");
				}
			}

			// Goes through the override, so the whole path overwrites the session_path user
			// property on each screen update.
			SetUserProperty("session_path", pathBuilder.ToString());
		}
	}
}
