// Stand-in for the Facebook SDK for Unity's Facebook.Unity.FB: no Facebook server is reached.
// Init succeeds at once; a login signs in one local player (a fixed user id and a token made at
// login); app events are written to the console and kept in Stub_LoggedEvents.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool a_isUnityShown);

    public delegate void FacebookDelegate<T>(T a_result) where T : IResult;

    public static class FB
    {
        /// <summary>
        /// Every app event and purchase logged, by name, in order.
        /// </summary>
        public static readonly List<string> Stub_LoggedEvents = new List<string>();

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate a_onInitComplete, HideUnityDelegate a_onHideUnity)
        {
            IsInitialized = true;
            if (a_onInitComplete != null)
            {
                a_onInitComplete();
            }
        }

        /// <summary>The player closes the next login dialog without logging in (a test sets it).</summary>
        internal static bool Stub_CancelNextLogin;

        public static void LogInWithReadPermissions(IEnumerable<string> a_permissions, FacebookDelegate<ILoginResult> a_callback)
        {
            if (Stub_CancelNextLogin)
            {
                Stub_CancelNextLogin = false;
                Debug.Log("[Facebook] Login cancelled");
                if (a_callback != null) a_callback(new LoginResult(null, "{\"cancelled\":true}"));
                return;
            }
            AccessToken.CurrentAccessToken = new AccessToken(Guid.NewGuid().ToString("N"));
            LoginResult temp_result = new LoginResult(AccessToken.CurrentAccessToken,
                "{\"user_id\":\"100000000000001\",\"access_token\":\"" + AccessToken.CurrentAccessToken.TokenString + "\"}");

            Debug.Log("[Facebook] Login: " + temp_result.RawResult);
            if (a_callback != null)
            {
                a_callback(temp_result);
            }
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Debug.Log("[Facebook] Logged out");
        }

        public static void LogAppEvent(string a_logEvent, float? a_valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Record(a_logEvent, a_valueToSum, parameters);
        }

        public static void LogPurchase(float a_logPurchase, string a_currency, Dictionary<string, object> a_parameters)
        {
            Record("fb_mobile_purchase", a_logPurchase, a_parameters);
        }

        private static void Record(string a_eventName, float? a_value, Dictionary<string, object> a_parameters)
        {
            Stub_LoggedEvents.Add(a_eventName);
            var temp_text = "[Facebook] Event " + a_eventName + (a_value.HasValue ? " value=" + a_value.Value : "");
            if (a_parameters != null)
            {
                foreach (var temp_pair in a_parameters)
                {
                    temp_text += " " + temp_pair.Key + "=" + temp_pair.Value;
                }
            }
            Debug.Log(temp_text);
        }
    }
}
