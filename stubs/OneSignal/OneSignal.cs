// Stand-in for the OneSignal Unity SDK's OneSignal class: no push service is reached. Each call
// is written to the console and kept in Stub_Calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class OneSignal
{
    public enum OSInFocusDisplayOption
    {
        Notification
    }

    /// <summary>
    /// Every call made, as "Name(arguments)", in order.
    /// </summary>
    public static readonly List<string> Stub_Calls = new List<string>();

    public static OSInFocusDisplayOption inFocusDisplayType;

    public static UnityBuilder StartInit(string a_appId, string a_googleProjectNumber)
    {
        Record("StartInit(" + a_appId + ")");
        return new UnityBuilder();
    }

    public static void UserDidProvideConsent(bool a_consent)
    {
        Record("UserDidProvideConsent(" + a_consent + ")");
    }

    public static void SetSubscription(bool a_enable)
    {
        Record("SetSubscription(" + a_enable + ")");
    }

    private static void Record(string a_call)
    {
        Stub_Calls.Add(a_call);
        Debug.Log("[OneSignal] " + a_call);
    }

    /// <summary>
    /// The settings chain started by StartInit and closed by EndInit.
    /// </summary>
    public class UnityBuilder
    {
        public UnityBuilder HandleNotificationOpened(Action<OSNotificationOpenedResult> a_handler)
        {
            Record("HandleNotificationOpened");
            return this;
        }

        public UnityBuilder SetRequiresUserPrivacyConsent(bool a_required)
        {
            Record("SetRequiresUserPrivacyConsent(" + a_required + ")");
            return this;
        }

        public void EndInit()
        {
            Record("EndInit()");
        }
    }
}
