using System.Collections.Generic;
using UnityEngine.Analytics;
using PriraRen.Skeleton.Analytics.Abstract;

namespace PriraRen.Skeleton.Analytics.Providers
{
	using Analytics = UnityEngine.Analytics.Analytics;
	/// <summary>
	/// Event names go through unchanged; predefined events use their enum name.
	/// </summary>
	public class UnityAnalyticsProvider : AbstractAnalyticsProvider
	{
		public override void Init()
		{
			// NOP - Unity Analytics does not need a init call
		}

		public override void LogEvent(string a_eventName)
		{
			Analytics.CustomEvent(a_eventName);
		}

		public override void LogEvent(string a_eventName, Dictionary<string, object> a_parameters)
		{
			Analytics.CustomEvent(a_eventName, a_parameters);
		}

		/// <summary>
		/// No purchase validation check here, so every purchase event is sent, unlike in the
		/// Facebook provider.
		/// </summary>
		public override void LogEvent(PredefinedEvent a_eventType, Dictionary<string, object> a_parameters)
		{
			Analytics.CustomEvent(a_eventType.ToString(), a_parameters);
		}

		public override void SetUserProperty(string a_userPropertyName, string a_userPropertyValue)
		{
			// NOP - not implemented for Unity Analytic
		}

		public override void UpdateScreen(string a_screenName, string a_screenArea, string a_screenId, bool a_logChange = false)
		{
			// NOP - not implemented for Unity Analytic
		}
	}
}
