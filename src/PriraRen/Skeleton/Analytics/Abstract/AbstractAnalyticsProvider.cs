using System.Collections.Generic;
using UnityEngine;

namespace PriraRen.Skeleton.Analytics.Abstract
{
	/// <summary>
	/// Base for each analytics service; callers send the same call to every provider, so each
	/// subclass maps names itself and may ignore calls it cannot handle.
	/// </summary>
	public abstract class AbstractAnalyticsProvider : MonoBehaviour
	{

		/// <summary>
		/// Called once before logging; a provider with no setup leaves it empty.
		/// </summary>
		public abstract void Init();

		/// <summary>
		/// Log an event to the analytics provider with no parameters
		/// </summary>
		/// <param name="a_eventName">Event name.</param>
		public abstract void LogEvent(string a_eventName);
		/// <summary>
		/// Log an event to the analytics provider with parameters
		/// </summary>
		/// <param name="a_eventName">Event name.</param>
		/// <param name="a_parameters">Dictionary with all parameters to be logged with the event</param>
		public abstract void LogEvent(string a_eventName, Dictionary<string, object> a_parameters);

		/// <summary>
		/// Log a predefined event to the analytics provider
		/// </summary>
		/// <param name="a_eventType">Event type</param>
		/// <param name="a_parameters">Dictionary with all parameters to be logged with the event</param>
		public abstract void LogEvent(PredefinedEvent a_eventType, Dictionary<string, object> a_parameters);

		/// <summary>
		/// Set a user property for the session.
		/// </summary>
		/// <param name="a_userPropertyName">User property name.</param>
		/// <param name="a_userPropertyValue">User property value.</param>
		public abstract void SetUserProperty(string a_userPropertyName, string a_userPropertyValue);


		/// <summary>
		/// Update screen transition environment variables.
		/// </summary>
		/// <param name="a_screenName">Screen name.</param>
		/// <param name="a_screenArea">Screen area.</param>
		/// <param name="a_screenId">Screen identifier.</param>
		/// <param name="a_logChange">If set to <c>true</c> log change.</param>
		public abstract void UpdateScreen(string a_screenName, string a_screenArea, string a_screenId, bool a_logChange = false);
	}
}
