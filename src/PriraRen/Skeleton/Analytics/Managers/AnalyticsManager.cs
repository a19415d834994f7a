/*
 * Forwards each analytics call, unchanged, to the providers set in the inspector, in list order.
 * Init starts each provider and then marks the boot step finished, so Progress goes from 0 to 1.
 * No logging method checks whether Init has run, so events sent before it still go to every
 * provider.
 */
using System.Collections.Generic;
using PriraRen.Skeleton.Analytics.Abstract;
using UnityEngine;

namespace PriraRen.Skeleton.Analytics.Managers
{
	/// <summary>
	/// Boot step that starts every analytics provider and hands each logging call on to all of
	/// them.
	/// </summary>
	public class AnalyticsManager : AbstractBootInstance
	{
		/// <summary>
		/// The services to log to (Firebase, Facebook, Unity...).
		/// </summary>
		[SerializeField]
		private List<AbstractAnalyticsProvider> m_analyticsProviders = new List<AbstractAnalyticsProvider>();

		public static AnalyticsManager Instance
		{
			get;
			private set;
		}

		private void Awake()
		{
			// Each Awake overwrites Instance, so with two managers in a scene the last one to wake
			// is the one callers reach.
			Instance = this;
		}

		public override void Init()
		{
			foreach (AbstractAnalyticsProvider provider in m_analyticsProviders)
			{
				provider.Init();
			}
			// Set only after every provider's Init has returned, so an exception in one leaves the
			// boot step unfinished.
			IsBootFinished = true;
		}

		public void LogEvent(string a_eventName)
		{
			foreach (AbstractAnalyticsProvider provider in m_analyticsProviders)
			{
				provider.LogEvent(a_eventName);
			}
		}

		public void LogEvent(string a_eventName, Dictionary<string, object> a_parameters)
		{
			foreach (AbstractAnalyticsProvider provider in m_analyticsProviders)
			{
				provider.LogEvent(a_eventName, a_parameters);
			}
		}

		public void LogEvent(PredefinedEvent a_eventType, Dictionary<string, object> a_parameters)
		{
			foreach (AbstractAnalyticsProvider provider in m_analyticsProviders)
			{
				provider.LogEvent(a_eventType, a_parameters);
			}
		}

		public void SetUserProperty(string a_userPropertyName, string a_userPropertyValue)
		{
			foreach (AbstractAnalyticsProvider provider in m_analyticsProviders)
			{
				provider.SetUserProperty(a_userPropertyName, a_userPropertyValue);
			}
		}

		public void UpdateScreen(string a_screenName, string a_screenArea, string a_screenId, bool a_logChange)
		{
			foreach (AbstractAnalyticsProvider provider in m_analyticsProviders)
			{
				provider.UpdateScreen(a_screenName, a_screenArea, a_screenId, a_logChange);
			}
		}
	}
}
