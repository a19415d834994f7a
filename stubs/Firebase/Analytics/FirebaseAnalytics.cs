// Stand-in for the Firebase Unity SDK's Firebase.Analytics.FirebaseAnalytics: nothing is sent.
// While collection is enabled, events are written to the console and kept in Stub_LoggedEvents,
// user properties in Stub_UserProperties.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventAddPaymentInfo = "add_payment_info";
        public const string EventAddToCart = "add_to_cart";
        public const string EventAddToWishlist = "add_to_wishlist";
        public const string EventAppOpen = "app_open";
        public const string EventCampaignDetails = "campaign_details";
        public const string EventCheckoutProgress = "checkout_progress";
        public const string EventEarnVirtualCurrency = "earn_virtual_currency";
        public const string EventGenerateLead = "generate_lead";
        public const string EventJoinGroup = "join_group";
        public const string EventPostScore = "post_score";
        public const string EventPresentOffer = "present_offer";
        public const string EventPurchaseRefund = "purchase_refund";
        public const string EventRemoveFromCart = "remove_from_cart";
        public const string EventSearch = "search";
        public const string EventSelectContent = "select_content";
        public const string EventSetCheckoutOption = "set_checkout_option";
        public const string EventShare = "share";
        public const string EventSpendVirtualCurrency = "spend_virtual_currency";
        public const string EventTutorialBegin = "tutorial_begin";
        public const string EventUnlockAchievement = "unlock_achievement";
        public const string EventViewItem = "view_item";
        public const string EventViewItemList = "view_item_list";
        public const string EventViewSearchResults = "view_search_results";

        /// <summary>
        /// Every event logged while collection was enabled: its name and parameters, in order.
        /// </summary>
        public static readonly List<KeyValuePair<string, Parameter[]>> Stub_LoggedEvents = new List<KeyValuePair<string, Parameter[]>>();

        public static readonly Dictionary<string, string> Stub_UserProperties = new Dictionary<string, string>();

        private static bool s_collectionEnabled = true;

        /// <summary>
        /// Nothing goes to Firebase here: the real SDK uploads events, but this stub only records
        /// and prints each one, and while collection is off it drops the event.
        /// </summary>
        public static void LogEvent(string a_name, params Parameter[] a_parameters)
        {
            if (!s_collectionEnabled)
            {
                return;
            }

            Stub_LoggedEvents.Add(new KeyValuePair<string, Parameter[]>(a_name, a_parameters));
            Debug.Log("[Firebase] Event " + a_name + " " + string.Join(" ", a_parameters.Select(p => p.ToString())));
        }

        public static void SetUserProperty(string a_name, string a_property)
        {
            Stub_UserProperties[a_name] = a_property;
            Debug.Log("[Firebase] User property " + a_name + "=" + a_property);
        }

        /// <summary>
        /// This stub only prints the id, while the real call links the id to the events logged
        /// after it.
        /// </summary>
        public static void SetUserId(string a_userId)
        {
            Debug.Log("[Firebase] User id " + a_userId);
        }

        /// <summary>
        /// This stub only prints the screen, while the real call sets the screen that later events
        /// are reported under.
        /// </summary>
        public static void SetCurrentScreen(string a_screenName, string a_screenClass)
        {
            Debug.Log("[Firebase] Screen " + a_screenName + " (" + a_screenClass + ")");
        }

        public static void SetAnalyticsCollectionEnabled(bool a_enabled)
        {
            s_collectionEnabled = a_enabled;
            Debug.Log("[Firebase] Analytics collection " + (a_enabled ? "enabled" : "disabled"));
        }
    }
}
