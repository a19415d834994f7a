// Stand-in for Unity Analytics' UnityEngine.Analytics.Analytics: nothing is sent; custom events
// are written to the console and kept in Stub_LoggedEvents.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        /// <summary>
        /// Every custom event: its name and data (null when none), in order.
        /// </summary>
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Stub_LoggedEvents = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string a_customEventName)
        {
            return CustomEvent(a_customEventName, null);
        }

        public static AnalyticsResult CustomEvent(string a_customEventName, IDictionary<string, object> a_eventData)
        {
            Stub_LoggedEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(a_customEventName, a_eventData));
            Debug.Log("[UnityAnalytics] Event " + a_customEventName + (a_eventData == null ? "" : " " + string.Join(" ", a_eventData.Select(p => p.Key + "=" + p.Value))));
            return AnalyticsResult.Ok;
        }
    }
}
