/*
 * Exposes debug controls for an onscreen console, with each public property or method tagged with
 * Category, DisplayName and Sort to place it in a group and order. Most button methods forward one
 * call to AdManager, AnalyticsManager, AppMain.CurrentTransactionManager, ScoreManager,
 * RemoteConfigManager or FyberPlugin. Segmentation values typed into properties are only staged in
 * private fields, and the matching Submit method sends them to AdManager; UserIAPActivity is the
 * exception and sends on every set. OnPropertyChanged raises PropertyChanged with a member name so
 * listeners can refresh values the class changed itself, such as cleared inputs or the remote
 * config value. One shared instance is reached through Current.
 */
using PriraRen.Skeleton;
using PriraRen.Skeleton.Analytics;
using PriraRen.Skeleton.Analytics.Managers;
using PriraRen.Skeleton.Scores.Managers;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Debugging options for display via an in-game console
/// </summary>
/// <remarks>
/// Options marked with the PropertyAttribute for DisplayName, Sort, Category, and Description will be displayed in an onscreen console
/// </remarks>
public class SROptions
{
    /// <summary>
    /// Defines an acceptable range for a numeric value
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NumberRangeAttribute : Attribute
    {
        /// <summary>
        /// Both bounds are stored exactly as passed, and nothing here checks that Min is not
        /// greater than Max.
        /// </summary>
        public readonly double Max;
        public readonly double Min;

        /// <summary>
        /// The arguments come in min-then-max order, so NumberRange(0, 100) gives Min 0 and Max 100
        /// even though Max is declared first.
        /// </summary>
        public NumberRangeAttribute(double min, double max)
        {
            Min = min;
            Max = max;
        }
    }

    /// <summary>
    /// Defines the increment by which a property is incremented/decremented by the console UI
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncrementAttribute : Attribute
    {
        /// <summary>
        /// Stored as a double with no check, so a zero or negative step is not rejected here.
        /// </summary>
        public readonly double Increment;

        public IncrementAttribute(double increment)
        {
            Increment = increment;
        }
    }

    /// <summary>
    /// Defines the display order of properties in the console UI
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class SortAttribute : Attribute
    {
        /// <summary>
        /// Several members share one value, such as Sort(1) on both rewarded video buttons, so this
        /// class does not decide the order within a tie.
        /// </summary>
        public readonly int SortPriority;

        public SortAttribute(int priority)
        {
            SortPriority = priority;
        }
    }

    /// <summary>
    /// Defines the display name for the property in the console UI
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class DisplayNameAttribute : Attribute
    {
        /// <summary>
        /// The label shown in place of the member name, stored unchanged and possibly null.
        /// </summary>
        public readonly string Name;

        public DisplayNameAttribute(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// User Connection Types
    /// </summary>
    public enum UserConnectionType
    {
        /// <summary>
        /// SubmitUserConnection maps wifi to ReachableViaLocalAreaNetwork and three_g to
        /// ReachableViaCarrierDataNetwork.
        /// </summary>
        wifi,
        three_g
    }

    #region variables

    //userAge
    private int m_userAge = 0;

    //userConnection
    private UserConnectionType m_userConnection = UserConnectionType.wifi;

    //userGPSLongitude
    private double m_userLongitude = 0;

    //userGPSLatitude
    private double m_userLatitude = 0;

    //userInterests
    private List<string> m_userInterests = new List<string>();
    /// <summary>
    /// Holds the interest typed in the console until AddUserInterest moves it into m_userInterests;
    /// it starts null and becomes an empty string after an add or clear.
    /// </summary>
    private string m_addedInterest = null;

    //user is an IAP buyer
    private bool m_isIAPBuyer = false;

    //users total IAP amount
    private float m_userIAPAmount = 0;

    //user digested session count
    private int m_userSessionCount = 0;

    //custom key value for segmentation
    private string m_customKey = null;
    /// <summary>
    /// Paired with m_customKey; SubmitCustomSegmentValue sends the two together only when both are
    /// non-empty, then empties both.
    /// </summary>
    private string m_customData = null;

    // Index for the currently selected remote config key
    private int m_currentlySelectedKeyIndex;

    // Placement/AdZone variables
    [SerializeField]
    private string m_placementID = AppConfigManager.GlobalAppSettingsInstance.fyber.m_androidFyberAppID;

    #endregion

    /// <summary>
    /// Calls the same ShowTestSuite as OpenFyberTestSuite, but carries no Sort attribute.
    /// </summary>
    [DisplayName("Show Integration")]
    [Category("Advertising")]
    public void ShowIntegration()
    {
        FyberPlugin.IntegrationAnalyzer.ShowTestSuite();
    }

    /// <summary>
    /// The ID passed by every Request button below; the Show, Remove and summary buttons take no
    /// ID.
    /// </summary>
    [Sort(0)]
    [DisplayName("Placement/AdZone ID")]
    [Category("Advertising")]
    public string PlacementID
    {
        get { return m_placementID; }
        set { m_placementID = value; }
    }

    #region Ad Method Test Variables
    /// <summary>
    /// Request buttons pass m_placementID, and Show buttons start the ad with no argument, so which
    /// ad a Show displays depends on AdManager's own state.
    /// </summary>
    [Category("Advertising")]
    [DisplayName("Rewarded Video - Request")]
    [Sort(1)]
    public void RequestRewardedVideo()
    {
        AdManager.Instance.RequestRewardedVideoAd(m_placementID);
    }

    [Sort(1)]
    [Category("Advertising")]
    [DisplayName("Rewarded Video - Show")]
    public void ShowRewardedVideo()
    {
        AdManager.Instance.StartRewardedVideoAd();
    }

    [Sort(2)]
    [Category("Advertising")]
    [DisplayName("Interstitial - Request")]
    public void RequestInterstitial()
    {
        AdManager.Instance.RequestInterstitialAd(m_placementID);
    }

    [Category("Advertising")]
    [DisplayName("Interstitial - Show")]
    [Sort(2)]
    public void ShowInterstitial()
    {
        AdManager.Instance.StartInterstitialAd();
    }

    [Category("Advertising")]
    [Sort(3)]
    [DisplayName("Offer Wall - Request")]
    public void RequestOfferWallAd()
    {
        AdManager.Instance.RequestOfferWallAd(m_placementID);
    }

    [Category("Advertising")]
    [DisplayName("Offer Wall - Show")]
    [Sort(3)]
    public void ShowOfferWallAd()
    {
        AdManager.Instance.StartOfferWallAd();
    }

    [Category("Advertising")]
    [Sort(4)]
    [DisplayName("Banner - Request")]
    public void RequestBannerAd()
    {
        // The banner size is always the BANNER constant; only the placement ID can be changed from
        // the console.
        AdManager.Instance.RequestBannerAd(m_placementID, FyberPlugin.AdMobNetworkBannerSizes.BANNER);
    }

    [Category("Advertising")]
    [Sort(4)]
    [DisplayName("Banner - Show Top")]
    public void ShowBannerAdTop()
    {
        AdManager.Instance.StartBannerAdTop();
    }

    [Sort(4)]
    [Category("Advertising")]
    [DisplayName("Banner - Show Bottom")]
    public void ShowBannerAdBottom()
    {
        AdManager.Instance.StartBannerAdBottom();
    }

    [DisplayName("Banner - Remove")]
    [Category("Advertising")]
    [Sort(4)]
    public void RemoveBannerAd()
    {
        AdManager.Instance.RemoveBannerAd();
    }

    [DisplayName("Segmentation - Generate Log Report")]
    [Sort(5)]
    [Category("Advertising")]
    public void LogUserSummary()
    {
        // Passes null to GetUserSummary and writes whatever string it returns to GCDebug.Log.
        GCDebug.Log(AdManager.Instance.GetUserSummary(null));
    }


    #endregion

    #region User Segmentation Test Variables

    /// <summary>
    /// The setter only stores the age; AdManager sees it when SubmitUserAge runs.
    /// </summary>
    [DisplayName("Segmentation - User Age")]
    [Sort(6)]
    [Category("Advertising")]
    public int SetUserAge
    {
        get { return m_userAge; }
        set
        {
            m_userAge = value;
        }
    }

    [Sort(6)]
    [DisplayName("Segmentation - Submit User Age")]
    [Category("Advertising")]
    public void SubmitUserAge()
    {
        AdManager.Instance.SetUserAge(m_userAge);
    }

    // User Connection

    [Sort(7)]
    [DisplayName("Segmentation - User Connection")]
    [Category("Advertising")]
    public UserConnectionType SetUsersConnectionType
    {
        get { return m_userConnection; }
        set
        {
            m_userConnection = value;
        }
    }

    [DisplayName("Segmentation - Submit User Connection")]
    [Sort(7)]
    [Category("Advertising")]
    public void SubmitUserConnection()
    {
        // Each enum value matches exactly one of these two checks, so one SetUserConnectionType
        // call is made per submit.
        if (m_userConnection == UserConnectionType.three_g)
        {
            AdManager.Instance.SetUserConnectionType(NetworkReachability.ReachableViaCarrierDataNetwork);
        }
        if (m_userConnection == UserConnectionType.wifi)
        {
            AdManager.Instance.SetUserConnectionType(NetworkReachability.ReachableViaLocalAreaNetwork);
        }
    }
    
    // User Interests
    [Sort(8)]
    [DisplayName("Segmentation - User Interests")]
    [Category("Advertising")]
    public string UserInterests
    {
        // Rebuilt on every read from the list and has no setter, so the console can show it but
        // not edit it.
        get { return UserInterestsAsString(); }
    }

    [Sort(9)]
    [DisplayName("Segmentation - New User Interest")]
    [Category("Advertising")]
    public string UserInterest
    {
        get { return m_addedInterest; }
        set
        {
            m_addedInterest = value;
        }
    }

    [Sort(9)]
    [DisplayName("Segmentation - Add User Interest")]
    [Category("Advertising")]
    public void AddUserInterest()
    {
        // Forwards to AddNewUserInterest, which raises the change events that refresh both
        // interest fields.
        AddNewUserInterest();
    }

    [DisplayName("Segmentation - Submit User Interests")]
    [Sort(9)]
    [Category("Advertising")]
    public void SubmitUserInterests()
    {
        // Sends the whole list as a new array each time, so AdManager receives the full set, not
        // just the most recent addition.
        AdManager.Instance.SetUserInterests(m_userInterests.ToArray());
    }

    [DisplayName("Segmentation - Clear All User Interests")]
    [Sort(10)]
    [Category("Advertising")]
    public void ClearAllUserInterests()
    {
        // Clears the staged text and the list, sends AdManager an empty array, then raises both
        // change events so the console stops showing the old values.
        m_addedInterest = string.Empty;
        m_userInterests.Clear();
        AdManager.Instance.SetUserInterests(new string[] { });
        OnPropertyChanged("UserInterests");
        OnPropertyChanged("UserInterest");
    }

    // User IAP Event

    [Sort(11)]
    [DisplayName("Segmentation - User IAP activity")]
    [Category("Advertising")]
    public bool UserIAPActivity
    {
        // Unlike the other segmentation inputs, setting this sends the value to AdManager at once,
        // with no separate submit step.
        get { return m_isIAPBuyer; }
        set
        {
            m_isIAPBuyer = value;
            AdManager.Instance.SetUserIapActivity(m_isIAPBuyer);
        }
    }

    [DisplayName("Segmentation - User IAP amount")]
    [Sort(12)]
    [Category("Advertising")]
    public float SetUserIAPAmount
    {
        // Stored only; SubmitUserIAPAmount sends it.
        get { return m_userIAPAmount; }
        set
        {
            m_userIAPAmount = value;
        }
    }

    [DisplayName("Segmentation - Submit User IAP amount")]
    [Sort(12)]
    [Category("Advertising")]
    public void SubmitUserIAPAmount()
    {
        AdManager.Instance.SetUserIapAmount(m_userIAPAmount);
    }

    // Session Count
    [Sort(13)]
    [DisplayName("Segmentation - User Session Count")]
    [Category("Advertising")]
    public int SetUserSessionCount
    {
        // Stored only; SubmitUserSessionCount sends it.
        get { return m_userSessionCount; }
        set
        {
            m_userSessionCount = value;
        }
    }

    [Sort(13)]
    [DisplayName("Segmentation - Submit User Session Count")]
    [Category("Advertising")]
    public void SubmitUserSessionCount()
    {
        AdManager.Instance.SetUserSessionCount(m_userSessionCount);
    }

    // Custom Key/Value
    [DisplayName("Segmentation - Set Label for Custom Value")]
    [Category("Advertising")]
    [Sort(14)]
    public string SetCustomValueKey
    {
        // The label half of the custom pair; it is emptied after a successful submit.
        get { return m_customKey; }
        set
        {
            m_customKey = value;
        }
    }

    [Sort(14)]
    [Category("Advertising")]
    [DisplayName("Segmentation - Set Data for Custom Value")]
    public string SetCustomValueData
    {
        get { return m_customData; }
        set
        {
            m_customData = value;
        }
    }

    [Sort(14)]
    [DisplayName("Segmentation - Submit Custom Value")]
    [Category("Advertising")]
    public void SubmitCustomSegmentValue()
    {
        // Null or empty key or data makes this do nothing, with no log and no AdManager call. On
        // success, both inputs are emptied and two change events refresh the console.
        if (!string.IsNullOrEmpty(m_customKey) && !string.IsNullOrEmpty(m_customData)) {
            GCDebug.Log("Set Custom Segmentation Value! Key: " + m_customKey + " Value: " + m_customData);
            AdManager.Instance.SetCustomUserSegmentationValue(m_customKey, m_customData);

            m_customKey = string.Empty;
            m_customData = string.Empty;
            OnPropertyChanged("SetCustomValueKey");
            OnPropertyChanged("SetCustomValueData");
        }
    }

    // Reset All User Data 
    [Sort(15)]
    [Category("Advertising")]
    [DisplayName("RESET ALL USER SEGMENTATION DATA")]
    public void ResetUserValues()
    {
        // Sends default values to AdManager but leaves the local staged fields, the interest list
        // and the custom key and data unchanged, so the console keeps showing the previous inputs.
        // The connection type is reset to local area network, the same value that wifi sends.
        AdManager.Instance.SetUserAge(0);
        AdManager.Instance.SetUserConnectionType(NetworkReachability.ReachableViaLocalAreaNetwork);
        AdManager.Instance.SetUserInterests(new string[] { } );
        AdManager.Instance.SetUserIapActivity(false);
        AdManager.Instance.SetUserIapAmount(0);
        AdManager.Instance.SetUserSessionCount(0);
    }
    #endregion

    #region Open Test Suite

    /// <summary>
    /// Same call as ShowIntegration, placed in its own Fyber category with a sort value.
    /// </summary>
    [DisplayName("Open Fyber Test Suite")]
    [Sort(17)]
    [Category("Advertising - Fyber")]
    public void OpenFyberTestSuite()
    {
        FyberPlugin.IntegrationAnalyzer.ShowTestSuite();
    }

    #endregion

    #region Private SRDebugger Methods

    private string UserInterestsAsString()
    {
        // Joins with a comma and a space, so the list ["cars", "music"] reads as "cars, music" and
        // an empty list reads as an empty string.
        return string.Join(", ", m_userInterests.ToArray());
    }

    private void AddNewUserInterest()
    {
        // Rejects only null and empty input; whitespace and repeats are accepted, so adding "cars"
        // twice gives "cars, cars".
        if (m_addedInterest != null && m_addedInterest != string.Empty)
        {
            // The staged text is emptied after the add, so pressing Add again without typing does
            // nothing.
            m_userInterests.Add(m_addedInterest);
            m_addedInterest = string.Empty;
            OnPropertyChanged("UserInterests");
            OnPropertyChanged("UserInterest");
        }
    }

    #endregion

    #region Analytics Events

    [Sort(1)]
    [Category("Analytics")]
    [DisplayName("Set Test User Property")]
    public void SetTestUserProperty()
    {
        AnalyticsManager.Instance.SetUserProperty("Test", "Tested");
    }

    [Category("Analytics")]
    [Sort(2)]
    [DisplayName("Log Custom 'progress' Event")]
    public void LogCustomEvent()
    {
        // Both parameters are strings, including the amount "0.4", and are passed as object
        // values.
        Dictionary<string, object> param = new Dictionary<string, object>
                {
                  {"ProgressItem", "Mission 1"},
                  {"ProgressAmount", "0.4"},
                };
        // Uses the literal event name "progress", while LogPredefined uses the
        // PredefinedEvent.EventLevelUp constant.
        AnalyticsManager.Instance.LogEvent("progress", param);
    }

    [Sort(3)]
    [Category("Analytics")]
    [DisplayName("Log Predefined 'level_up' Event")]
    public void LogPredefined()
    {
        // The level is passed as the string "14", not as a number.
        Dictionary<string, object> param = new Dictionary<string, object>
                {
                  {"ParameterLevel", "14"},
                  {"ParameterCharacter", "TestPlayer"},
                };
        AnalyticsManager.Instance.LogEvent(PredefinedEvent.EventLevelUp, param);
    }

    #endregion


    #region Items/Economy Logic
    [Sort(0)]
    [DisplayName("Award All Cosmetic Items")]
    [Category("Items")]
    public void AwardCosmetics()
    {
        // Every "Award All" button uses this one PurchaseAllCosmetics call; only the CosmeticType
        // and Rarity arguments differ, and this one passes NONE for both.
        AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.NONE, Rarity.NONE);
    }

    [Category("Items")]
    [Sort(1)]
    [DisplayName("Award 1000 Coins")]
    public void Award1000Coins()
    {
        // Each coin button calls GiveGold once with a fixed amount.
        AppMain.CurrentTransactionManager.GiveGold(1000);
    }

    [Sort(2)]
    [Category("Items")]
    [DisplayName("Award 5000 Coins")]
    public void Award5000Coins()
    {
        AppMain.CurrentTransactionManager.GiveGold(5000);
    }

    [Category("Items")]
    [DisplayName("Award 5 Gems")]
    [Sort(3)]
    public void Award5Gems()
    {
        AppMain.CurrentTransactionManager.GiveGems(5);
    }

    [Sort(4)]
    [Category("Items")]
    [DisplayName("Award 100 Gems")]
    public void Award20Gems()
    {
        // Grants 100 gems, the amount given in its display name.
        AppMain.CurrentTransactionManager.GiveGems(100);
    }

    [Category("Items")]
    [DisplayName("Award 1 Engine Upgrade Token")]
    [Sort(7)]
    public void Award1EngineUpgradeToken()
    {
        // Each upgrade token button grants a fixed count of 1 or 5 for one token type.
        AppMain.CurrentTransactionManager.GiveEngineUpgradeToken(1);
    }

    [DisplayName("Award 5 Engine Upgrade Token")]
    [Sort(8)]
    [Category("Items")]
    public void Award5EngineUpgradeToken()
    {
        AppMain.CurrentTransactionManager.GiveEngineUpgradeToken(5);
    }


    [Sort(9)]
    [DisplayName("Award 1 Grip Upgrade Token")]
    [Category("Items")]
    public void Award1GripUpgradeToken()
    {
        AppMain.CurrentTransactionManager.GiveGripUpgradeToken(1);
    }

    [DisplayName("Award 5 Grip Upgrade Token")]
    [Sort(10)]
    [Category("Items")]
    public void Award5GripUpgradeToken()
    {
        AppMain.CurrentTransactionManager.GiveGripUpgradeToken(5);
    }


    [Sort(11)]
    [DisplayName("Award 1 Suspension Upgrade Token")]
    [Category("Items")]
    public void Award1SuspensionUpgradeToken()
    {
        AppMain.CurrentTransactionManager.GiveSuspensionUpgradeToken(1);
    }

    [DisplayName("Award 5 Suspension Upgrade Token")]
    [Category("Items")]
    [Sort(12)]
    public void Award5SuspensionUpgradeToken()
    {
        AppMain.CurrentTransactionManager.GiveSuspensionUpgradeToken(5);
    }


    [Sort(13)]
    [DisplayName("Award 1 Handling Upgrade Token")]
    [Category("Items")]
    public void Award1HandlingUpgradeToken()
    {
        AppMain.CurrentTransactionManager.GiveHandlingUpgradeToken(1);
    }

    [Sort(14)]
    [DisplayName("Award 5 Handling Upgrade Token")]
    [Category("Items")]
    public void Award5HandlingUpgradeToken()
    {
        AppMain.CurrentTransactionManager.GiveHandlingUpgradeToken(5);
    }


    [DisplayName("Award 1 BonusGold Token")]
    [Category("Items")]
    [Sort(19)]
    public void Award1BoosterToken()
    {
        // The console labels this GiveBoosterToken call as a BonusGold token.
        AppMain.CurrentTransactionManager.GiveBoosterToken(1);
    }

    [DisplayName("Award All Skins")]
    [Category("Items")]
    [Sort(20)]
    public void AwardAllSkins()
    {
        AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.SKINS, Rarity.NONE);
    }

    [DisplayName("Award All Toppers")]
    [Sort(21)]
    [Category("Items")]
    public void AwardAllToppers()
    {
        AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.TOPPERS, Rarity.NONE);
    }

    [Category("Items")]
    [Sort(22)]
    [DisplayName("Award All Trails")]
    public void AwardAllTrails()
    {
        AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.TRAILS, Rarity.NONE);
    }

    [Sort(23)]
    [DisplayName("Award All Wheels")]
    [Category("Items")]
    public void AwardAllWheels()
    {
        AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.WHEELS, Rarity.NONE);
    }

    [DisplayName("Award All Common Cosmetics")]
    [Sort(24)]
    [Category("Items")]
    public void AwardAllCommonCosmetics()
    {
        // Sorts 24 to 26 filter by rarity and pass CosmeticType.NONE, the reverse of the type
        // buttons at sorts 20 to 23.
        AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.NONE, Rarity.COMMON);
    }

    [Sort(25)]
    [DisplayName("Award All Rare Cosmetics")]
    [Category("Items")]
    public void AwardAllRareCosmetics()
    {
        AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.NONE, Rarity.RARE);
    }

    [DisplayName("Award All Epic Cosmetics")]
    [Sort(26)]
    [Category("Items")]
    public void AwardAllEpicCosmetics()
    {
        AppMain.CurrentTransactionManager.PurchaseAllCosmetics(CosmeticType.NONE, Rarity.EPIC);
    }

    #endregion

    #region Leaderboard Test Logic

    [Sort(0)]
    [DisplayName("Post Test Score")]
    [Category("Leaderboards")]
    public void PostTestScore()
    {
        // Posts the current TestScore, which is 0 until it is set from the console.
        ScoreManager.Instance.LogScore(TestScore);
    }

    [Sort(1)]
    [Category("Leaderboards")]
    [DisplayName("Test Score")]
    public int TestScore { get; set; }
    #endregion


    #region Current Instance Stuff
    /// <summary>
    /// Created when the class is first used. This runs the instance field initializers, so
    /// AppConfigManager.GlobalAppSettingsInstance must be ready by then for m_placementID to be
    /// read.
    /// </summary>
    private static readonly SROptions _current = new SROptions();
    public static SROptions Current
    {
        // Always returns the same instance, so values staged by one caller are seen by every other
        // caller.
        get { return _current; }
    }
    #endregion


    #region Property Changed Event
    /// <summary>
    /// Raised only through OnPropertyChanged, with the name of the member whose value changed.
    /// </summary>
    public event SROptionsPropertyChanged PropertyChanged;

    public void OnPropertyChanged(string propertyName)
    {
        // With no subscribers, PropertyChanged is null and the call does nothing.
        if (PropertyChanged != null)
            PropertyChanged(this, propertyName);
    }
    #endregion


    #region Remote Config Testing
    [Sort(0)]
    [Category("Remote Config Testing")]
    [DisplayName("Config State")]
    public string RemoteConfigGetState {
        get {
            // Combines the fetch status and the config state into one "status/state" string,
            // rebuilt on each read.
            string curState = RemoteConfigManager.Instance.GetLastFetchStatus();
            curState += "/" + RemoteConfigManager.Instance.GetConfigState().ToString();
            return curState;
        }
    }

    [DisplayName("Config Value")]
    [Sort(1)]
    [Category("Remote Config Testing")]
    public ArraySelection RemoteConfigChooseKey {

        // The key array is fetched again on each read, but the index comes from
        // m_currentlySelectedKeyIndex, so the same index can point to a different key if the key
        // list changes.
        get { return new ArraySelection { array = RemoteConfigManager.Instance.GetConfigKeys().ToArray<string>(), index = m_currentlySelectedKeyIndex }; }
        set {
            ArraySelection selection = value;
            // Only the index is kept from the selection; the array is not stored.
            m_currentlySelectedKeyIndex = selection.index;
            // Tells listeners that the value row depends on the new selection and should be read
            // again.
            OnPropertyChanged("RemoteConfigTestGetValue");
        }
    }

    [DisplayName("GetValue")]
    [Sort(2)]
    [Category("Remote Config Testing")]
    public string RemoteConfigTestGetValue {
        get {
            string[] keys = RemoteConfigManager.Instance.GetConfigKeys().ToArray<String>();
            // Looks up the selected key in a freshly fetched key list; the index field starts at
            // 0, so the first key is used until a selection is made.
            string keyStringSelected = keys[m_currentlySelectedKeyIndex];

            // This text is returned unchanged unless TryGetConfigValue assigns a new string
            // through the ref parameter.
            var value = "RemoteConfigValue.Exception";

            RemoteConfigManager.Instance.TryGetConfigValue(new RemoteConfigValueManager.RemoteConfigValueDebug(keyStringSelected, value), ref value);

            return value;
        }
        set {
            // The assigned value is ignored; setting this only raises the change event, which
            // makes the console read the getter again.
            OnPropertyChanged("RemoteConfigTestGetValue");
        }
    }

        #endregion
}
