/*
 * Records player activity from the game and forwards it to the analytics layer as lowercased event
 * names, user properties and screen changes. Awake publishes the component through Instance and
 * loads a persisted data record that counts sessions and remembers which onboarding steps were
 * already sent. Start subscribes to the login, logout and connectivity callbacks, waits in a
 * coroutine until the analytics boot finishes before writing launch-time user properties, and
 * hooks startup completion to report the asset bundle checksum. The Log methods build a
 * string-keyed property dictionary per call and pass it to one of the two LogEvent overloads,
 * which send either a custom EventName or a PredefinedEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PriraRen.Skeleton;
using PriraRen.Skeleton.Analytics;
using PriraRen.Skeleton.Analytics.Managers;
using IxvoVia.Adverts;
using DalmeTor.StartUp;
using AssetBundleManagement.ConfigData;

/// <summary>
/// Helper for analytics. Sends useful info to analytics
/// </summary>
/// <seealso cref="MonoBehaviour" />
public class AnalyticsHelper : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened component, so with more than one instance the
    /// last Awake wins; the Log methods and the login callbacks reach the analytics layer through
    /// it.
    /// </summary>
    public static AnalyticsHelper Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// Owns the persisted record: created in LoadState, read and written through Data, and written
    /// to storage only when Save is called.
    /// </summary>
    private DataFactory<AnalyticsHelperData> m_analyticsHelperDataFactory;
    /// <summary>
    /// Storage name handed to the data factory; changing it makes the next launch start from a
    /// fresh record, with a session count of 1 and the first-run property initialisation repeated.
    /// </summary>
    private string m_analyticsHelperDataFileName = "AnalyticsHelperData";

    /// <summary>
    /// Static, so the value is shared by every instance and lasts for the running process, but it
    /// is not part of the saved record.
    /// </summary>
    public static bool IsRewardedAdWatched { get; set; }
    public static bool IsShareAttempt { get; set; }

    /// <summary>
    /// Static and not persisted, so it resets when the app restarts.
    /// </summary>
    public static RunResult LastFailResult
    {
        get;
        set;
    }

    /// <summary>
    /// Holds the loaded "config" bundle's CRC as a decimal string once InitialiseAssetBundleId
    /// finds it; until then it keeps the default of null.
    /// </summary>
    public static string AssetBundleId { get; set; }
    /// <summary>
    /// Returns the live record held by the factory, so changes made to it are persisted by the next
    /// Save from any caller.
    /// </summary>
    public AnalyticsHelperData GetData()
    {
        return m_analyticsHelperDataFactory.Data;
    }

    /// <summary>
    /// Replaces the whole record held by the factory without calling Save itself, so the new record
    /// reaches storage only on a later Save.
    /// </summary>
    public void SetData(AnalyticsHelperData a_data)
    {
        m_analyticsHelperDataFactory.Data = a_data;
    }

    /// <summary>
    /// Undoes the subscription made in Start. Unity runs Start once per component, so after a
    /// disable and re-enable the startup handler stays removed.
    /// </summary>
    void OnDisable()
    {
        GCStartUpManager.Instance.m_OnStartupFinished -= InitialiseAssetBundleId;
    }

    /// <summary>
    /// Runs before Start, so the data record exists before the session coroutine or any callback
    /// reads it.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        // Seeds the screen de-duplication with RATE_US_PROMPT rather than the enum default SPLASH,
        // so a first UpdateScreen(SPLASH) is reported, while a first UpdateScreen(RATE_US_PROMPT)
        // is treated as unchanged and not sent.
        m_previousScreenID = ScreenName.RATE_US_PROMPT;
        LoadState();
    }

    /// <summary>
    /// Gets the current data file.
    /// </summary>
    private void LoadState()
    {
        // Builds the factory from the file name; its Data is used straight away, so the saved or
        // default record is expected to be available once this constructor returns.
        m_analyticsHelperDataFactory = new DataFactory<AnalyticsHelperData>(m_analyticsHelperDataFileName);
        // Each Awake counts as a session, so the count grows by one per launch, for example a
        // stored 4 becomes 5, and that value is reported as LAUNCH_COUNT once analytics has
        // booted.
        m_analyticsHelperDataFactory.Data.m_sessionCount++;
        // Writes the new count at once, so it survives even if the app closes before any later
        // save.
        Save();
        // Runs after the save, so an empty list created here reaches storage only with the next
        // Save, usually the first recorded onboarding step; it keeps LogOnboardingStep from
        // hitting a null list on older records.
        if (m_analyticsHelperDataFactory.Data.m_eventTriggerRecords == null)
        {
            m_analyticsHelperDataFactory.Data.m_eventTriggerRecords = new List<string>();
        }
    }

    private void Start()
    {
        // The four registrations send login success, login failure, logout and missing-internet
        // notifications to the private handlers near the end of this class.
        SocialManager.AddOnAuthenticateCallback(OnLoginSuccess);
        SocialManager.AddOnFailAuthenticateCallback(OnLoginFail);
        SocialManager.AddOnLoggedOutCallback(OnLoggout);
        SocialManager.AddOnNoInternetAvailableCallback(OnNoInternetAvailable);
        // Runs as a coroutine because the analytics manager may not have finished booting when
        // Start runs.
        StartCoroutine(UpdateUserSession());
        // The startup event may fire after this frame; the handler reads the loaded bundle config
        // then, which may not be loaded yet at Start.
        GCStartUpManager.Instance.m_OnStartupFinished += InitialiseAssetBundleId;
    }

    /// <summary>
    /// Updates the user session.
    /// </summary>
    /// <returns></returns>
    private IEnumerator UpdateUserSession()
    {
        // Polls once per frame; if boot never completes the coroutine keeps waiting and no launch
        // property is ever written.
        while (!AnalyticsManager.Instance.IsBootFinished)
        {
            yield return null;
        }

        // Sent every session, unlike the first-run initialisation below, so the property always
        // reflects the latest count.
        SetUserProperty(BeanUserProperty.LAUNCH_COUNT, m_analyticsHelperDataFactory.Data.m_sessionCount.ToString());

        // The flag lives in the saved record, so the zeroing below happens once per stored record
        // rather than once per session.
        if (!m_analyticsHelperDataFactory.Data.m_initialisedUserProperties)
        {
            InitialiseUserProperties();
            m_analyticsHelperDataFactory.Data.m_initialisedUserProperties = true;
            // Saves straight away so a crash later in the session does not repeat the zeroing on
            // the next launch.
            Save();
        }
    }

    /// <summary>
    /// Initialises the user properties.
    /// </summary>
    private void InitialiseUserProperties()
    {
        // Walks every BeanUserProperty value; of the 18 members, 16 are set to "0" and the two
        // checked below are skipped.
        foreach (BeanUserProperty userProperty in System.Enum.GetValues(typeof(BeanUserProperty)))
        {
            // LAUNCH_COUNT was just set from the session count and SESSION_PATH is left untouched,
            // so neither is overwritten with "0".
            if(userProperty == BeanUserProperty.SESSION_PATH || userProperty == BeanUserProperty.LAUNCH_COUNT)
            {
                continue;
            }

            // CURRENT_XP is among the zeroed properties, and InitialiseAssetBundleId also writes
            // it, so whichever of the two runs later decides the value sent.
            SetUserProperty(userProperty, "0");
        }
    }

    /// <summary>
    /// Initialises the asset bundle identifier.
    /// </summary>
    private void InitialiseAssetBundleId()
    {
        // Called through the startup-finished event hooked in Start.
        AssetBundleConfig bundleConfig;
        // Only the bundle config named "config" is consulted; if it is not loaded, neither
        // AssetBundleId nor the user property changes.
        if (AssetBundleLoadedConfig.TryGetLoadedConfig("config", out bundleConfig))
        {
            // The CRC is stored as a decimal string in the static property and reused as the value
            // of the CURRENT_XP user property.
            AssetBundleId = bundleConfig.Crc.ToString();
            SetUserProperty(BeanUserProperty.CURRENT_XP, AssetBundleId);
        }
    }

    /// <summary>
    /// Forwards the flag unchanged to the factory's Save; the default of true is what every call in
    /// this class relies on.
    /// </summary>
    public void Save(bool a_setDataDirty = true)
    {
        m_analyticsHelperDataFactory.Save(a_setDataDirty);
    }

    #region Log Events

    /// <summary>
    /// The ordinal of each step is sent as tutorial_step, so START is 0 and
    /// BOOSTER_MACHINE_UNLOCKED is 5; reordering or inserting members changes the numbers reported.
    /// </summary>
    public enum OnboardingStep
    {
        START,
        FIRST_DELIVERY_COMPLETE,
        SECOND_DELIVERY_COMPLETE,
        THIRD_DELIVERY_COMPLETE,
        LEVEL_UP,
        BOOSTER_MACHINE_UNLOCKED
    }

    /// <summary>
    /// Each member needs an entry in both ScreenNameToID and ScreenNameToArea for UpdateScreen to
    /// send a real id and area; the names themselves are sent lowercased.
    /// </summary>
    public enum ScreenName
    {
        SPLASH,
        LOADING,
        TUTORIAL_REQUEST,
        TUTORIAL_VEHICLE_UPG,
        TUTORIAL_SHOP_LOOTBOX,
        TUTORIAL_POWERUP_EQUIP,
        TUTORIAL_GAMEPLAY,
        MAIN_MENU,
        REQUESTS,
        SHOP_OFFERS,
        SHOP_GEMS,
        SHOP_COINS,
        SHOP_LOOTBOXES,
        SHOP_UPGRADES,
        SHOP_LOOTBOX_OPEN_PAID,
        SHOP_LOOTBOX_OPEN_FREE,
        GAMEPLAY_LOOTBOX_OPEN,
        VEHICLE_UPGRADES,
        VEHICLE_COSMETICS,
        UNLOCK_LOOTBOX,
        OFFERS,
        SETTINGS,
        LEADERBOARDS_FRIENDS,
        LEADERBOARDS_WEEKLY,
        LEADERBOARDS_GLOBAL,
        NEW_ROUTE_UNLOCKED,
        LEVEL_UP,
        RACE_LEADERBOARD,
        RACE_FACEBOOK_LOGIN,
        RACE_INVITE,
        LOVE_PROMPT,
        RATE_US_PROMPT,
        FEEDBACK_PROMPT,
        GAMEPLAY,
        POWERUPS,
        PAUSE,
        CONTINUE,
        SHOP,
        FAIL,
        RESTART_CONFIRM,
        RESULTS,
        RACE_RESULTS,
        RACE_GAMEPLAY,
        FORCED_UPDATE,
        SOFT_UPDATE,
        SAVE_CONFLICT,
        CONFIRMATION_FACEBOOK_LOGOUT,
        CONFIRMATION_PURCHASE_COMPLETE,
        ERROR_NOT_ENOUGH_COINS,
        ERROR_NOT_ENOUGH_GEMS,
        ERROR_NO_INTERNET,
        ERROR_NO_SERVER,
        ERROR_NO_ADVERT
    }

    /// <summary>
    /// Lowercased and sent as content_name by LogSocialPress, for example DALMETOR_TWITTER becomes
    /// "dalmetor_twitter".
    /// </summary>
    public enum SocialType
    {
        ELVEDOR_FACEBOOK,
        DALMETOR_FACEBOOK,
        DALMETOR_TWITTER
    }

    /// <summary>
    /// Names are lowercased into user property keys by SetUserProperty, for example IAP_COUNT
    /// becomes "iap_count"; renaming a member renames the property that is reported.
    /// </summary>
    public enum BeanUserProperty
    {
        IAP_COUNT,
        USD_SPENT,
        REWARDED_ADS_COMPLETED,
        INT_ADS_COMPLETED,
        SESSION_PATH,
        LAUNCH_COUNT,
        CURRENT_COINS,
        CURRENT_GEMS,
        REQUEST_ATTEMPTS_COUNT,
        GEMS_SPENT_COUNT,
        PLAYER_LEVEL,
        TOTAL_COSMETICS_UNLOCKED,
        TOTAL_LOOTBOXES_OPENED,
        ENGINE_LEVEL,
        HANDLING_LEVEL,
        SUSPENSION_LEVEL,
        GRIP_LEVEL,
        CURRENT_XP
    }

    /// <summary>
    /// Lowercased into event names by LogEvent, for example WORK_ORDER_COMPLETED is sent as
    /// "work_order_completed".
    /// </summary>
    public enum EventName
    {
        //Tutorial Screen
        ONBOARDING_STEP,
        //In App Purchase
        IN_APP_PURCHASE_STARTED, //Started IAP
        IN_APP_PURCHASE_VERIFIED,
        //Shop and Booster/Ad views
        SHOP_VIEWED,
        //All Ads
        REWARDED_AD_TAPPED,
        REWARDED_AD_COMPLETED,
        INTERSTITIAL_AD_COMPLETED,
        //Points
        EARN_VIRTUAL_CURRENCY,
        SPEND_VIRTUAL_CURRENCY,
        //Loot box opened
        LOOTBOX_OPEN,
        //Gained cosmetic
        EARN_NON_CONSUMABLE,
        //Run Ended
        WORK_ORDER_COMPLETED,
        WORK_ORDER_INTERACTION,
        BOOSTER_PURCHASED,
        //Level up
        LEVEL_UP,
        //Equip Cosmetic
        COSMETIC_EQUIPPED,
        //Speed up loot box drop through ad-watch
        LOOTBOX_AD_UNLOCK,
        LOVE_PROMPT,
        RATE_PROMPT,
        //Login authenticated
        LOGIN,
        LOGOUT,
        FACEBOOK_LIKE,
        TWITTER_FOLLOW,
        NEWSLETTER_SIGNUP,
        SCREEN_RESULTS,
        APP_ERROR,
        LANGUAGE_CHANGE,
        UNLOCK_ACHIEVEMENT,
        SHARING_RUN_COMPLETE,
        EMAIL_SUPPORT
    }
    #endregion

    /// <summary>
    /// Main path for custom events: the enum name is lowercased and sent, with or without
    /// parameters.
    /// </summary>
    public void LogEvent(AnalyticsHelper.EventName a_eventName, Dictionary<string, object> a_eventParams = null)
    {
        // Logs an error and drops the event when no helper has been published yet.
        if (AnalyticsHelper.Instance == null)
        {
            Debug.LogError("Analytics helper not initialised");
            return;
        }

        // A null dictionary goes to the manager overload without parameters, so callers that have
        // nothing to attach can omit the argument.
        if (a_eventParams == null)
        {
            AnalyticsManager.Instance.LogEvent("" + a_eventName.ToString().ToLower());
        }
        else
        {
            AnalyticsManager.Instance.LogEvent("" + a_eventName.ToString().ToLower(), a_eventParams);
        }
    }

    /// <summary>
    /// Variant for the analytics library's predefined events; the parameters are passed through
    /// unchanged and never null-checked here.
    /// </summary>
    public void LogEvent(PredefinedEvent a_eventName, Dictionary<string, object> a_eventParams)
    {
        if (AnalyticsHelper.Instance == null)
        {
            Debug.LogError("Analytics helper not initialised");
            return;
        }

        AnalyticsManager.Instance.LogEvent(a_eventName, a_eventParams);
    }

    /// <summary>
    /// Last screen sent by UpdateScreen, used to suppress repeated reports of the same screen.
    /// </summary>
    private ScreenName m_previousScreenID;
    /// <summary>
    /// Maps each screen to a short id code. The codes follow the enum order except SHOP_COINS,
    /// which has "a53" after ERROR_NO_ADVERT, so new screens should take the next free code rather
    /// than follow enum position.
    /// </summary>
    private readonly Dictionary<ScreenName, string> ScreenNameToID = new Dictionary<ScreenName, string>()
    {
        {ScreenName.SPLASH,                                         "a01"},
        {ScreenName.LOADING,                                        "a02"},
        {ScreenName.TUTORIAL_REQUEST,                               "a03"},
        {ScreenName.TUTORIAL_VEHICLE_UPG,                           "a04"},
        {ScreenName.TUTORIAL_SHOP_LOOTBOX,                          "a05"},
        {ScreenName.TUTORIAL_POWERUP_EQUIP,                         "a06"},
        {ScreenName.TUTORIAL_GAMEPLAY,                              "a07"},
        {ScreenName.MAIN_MENU,                                      "a08"},
        {ScreenName.REQUESTS,                                       "a09"},
        {ScreenName.SHOP_OFFERS,                                    "a10"},
        {ScreenName.SHOP_GEMS,                                      "a11"},
        {ScreenName.SHOP_LOOTBOXES,                                 "a12"},
        {ScreenName.SHOP_UPGRADES,                                  "a13"},
        {ScreenName.SHOP_LOOTBOX_OPEN_PAID,                         "a14"},
        {ScreenName.SHOP_LOOTBOX_OPEN_FREE,                         "a15"},
        {ScreenName.GAMEPLAY_LOOTBOX_OPEN,                          "a16"},
        {ScreenName.VEHICLE_UPGRADES,                               "a17"},
        {ScreenName.VEHICLE_COSMETICS,                              "a18"},
        {ScreenName.UNLOCK_LOOTBOX,                                 "a19"},
        {ScreenName.OFFERS,                                         "a20"},
        {ScreenName.SETTINGS,                                       "a21"},
        {ScreenName.LEADERBOARDS_FRIENDS,                           "a22"},
        {ScreenName.LEADERBOARDS_WEEKLY,                            "a23"},
        {ScreenName.LEADERBOARDS_GLOBAL,                            "a24"},
        {ScreenName.NEW_ROUTE_UNLOCKED,                             "a25"},
        {ScreenName.LEVEL_UP,                                       "a26"},
        {ScreenName.RACE_LEADERBOARD,                               "a27"},
        {ScreenName.RACE_FACEBOOK_LOGIN,                            "a28"},
        {ScreenName.RACE_INVITE,                                    "a29"},
        {ScreenName.LOVE_PROMPT,                                    "a30"},
        {ScreenName.RATE_US_PROMPT,                                 "a31"},
        {ScreenName.FEEDBACK_PROMPT,                                "a32"},
        {ScreenName.GAMEPLAY,                                       "a33"},
        {ScreenName.POWERUPS,                                       "a34"},
        {ScreenName.PAUSE,                                          "a35"},
        {ScreenName.CONTINUE,                                       "a36"},
        {ScreenName.SHOP,                                           "a37"},
        {ScreenName.FAIL,                                           "a38"},
        {ScreenName.RESTART_CONFIRM,                                "a39"},
        {ScreenName.RESULTS,                                        "a40"},
        {ScreenName.RACE_RESULTS,                                   "a41"},
        {ScreenName.RACE_GAMEPLAY,                                  "a42"},
        {ScreenName.FORCED_UPDATE,                                  "a43"},
        {ScreenName.SOFT_UPDATE,                                    "a44"},
        {ScreenName.SAVE_CONFLICT,                                  "a45"},
        {ScreenName.CONFIRMATION_FACEBOOK_LOGOUT,                   "a46"},
        {ScreenName.CONFIRMATION_PURCHASE_COMPLETE,                 "a47"},
        {ScreenName.ERROR_NOT_ENOUGH_COINS,                         "a48"},
        {ScreenName.ERROR_NOT_ENOUGH_GEMS,                          "a49"},
        {ScreenName.ERROR_NO_INTERNET,                              "a50"},
        {ScreenName.ERROR_NO_SERVER,                                "a51"},
        {ScreenName.ERROR_NO_ADVERT,                                "a52"},
        {ScreenName.SHOP_COINS,                                     "a53"}
    };

    /// <summary>
    /// Groups screens into two areas: GAMEPLAY through RACE_GAMEPLAY are "gameplay", and every
    /// other screen, including GAMEPLAY_LOOTBOX_OPEN, is "main_menu".
    /// </summary>
    private readonly Dictionary<ScreenName, string> ScreenNameToArea = new Dictionary<ScreenName, string>()
    {
        {ScreenName.SPLASH,                                         "main_menu"},
        {ScreenName.LOADING,                                        "main_menu"},
        {ScreenName.TUTORIAL_REQUEST,                               "main_menu"},
        {ScreenName.TUTORIAL_VEHICLE_UPG,                           "main_menu"},
        {ScreenName.TUTORIAL_SHOP_LOOTBOX,                          "main_menu"},
        {ScreenName.TUTORIAL_POWERUP_EQUIP,                         "main_menu"},
        {ScreenName.TUTORIAL_GAMEPLAY,                              "main_menu"},
        {ScreenName.MAIN_MENU,                                      "main_menu"},
        {ScreenName.REQUESTS,                                       "main_menu"},
        {ScreenName.SHOP_OFFERS,                                    "main_menu"},
        {ScreenName.SHOP_GEMS,                                      "main_menu"},
        {ScreenName.SHOP_COINS,                                     "main_menu"},
        {ScreenName.SHOP_LOOTBOXES,                                 "main_menu"},
        {ScreenName.SHOP_UPGRADES,                                  "main_menu"},
        {ScreenName.SHOP_LOOTBOX_OPEN_PAID,                         "main_menu"},
        {ScreenName.SHOP_LOOTBOX_OPEN_FREE,                         "main_menu"},
        {ScreenName.GAMEPLAY_LOOTBOX_OPEN,                          "main_menu"},
        {ScreenName.VEHICLE_UPGRADES,                               "main_menu"},
        {ScreenName.VEHICLE_COSMETICS,                              "main_menu"},
        {ScreenName.UNLOCK_LOOTBOX,                                 "main_menu"},
        {ScreenName.OFFERS,                                         "main_menu"},
        {ScreenName.SETTINGS,                                       "main_menu"},
        {ScreenName.LEADERBOARDS_FRIENDS,                           "main_menu"},
        {ScreenName.LEADERBOARDS_WEEKLY,                            "main_menu"},
        {ScreenName.LEADERBOARDS_GLOBAL,                            "main_menu"},
        {ScreenName.NEW_ROUTE_UNLOCKED,                             "main_menu"},
        {ScreenName.LEVEL_UP,                                       "main_menu"},
        {ScreenName.RACE_LEADERBOARD,                               "main_menu"},
        {ScreenName.RACE_FACEBOOK_LOGIN,                            "main_menu"},
        {ScreenName.RACE_INVITE,                                    "main_menu"},
        {ScreenName.LOVE_PROMPT,                                    "main_menu"},
        {ScreenName.RATE_US_PROMPT,                                 "main_menu"},
        {ScreenName.FEEDBACK_PROMPT,                                "main_menu"},
        {ScreenName.GAMEPLAY,                                       "gameplay"},
        {ScreenName.POWERUPS,                                       "gameplay"},
        {ScreenName.PAUSE,                                          "gameplay"},
        {ScreenName.CONTINUE,                                       "gameplay"},
        {ScreenName.SHOP,                                           "gameplay"},
        {ScreenName.FAIL,                                           "gameplay"},
        {ScreenName.RESTART_CONFIRM,                                "gameplay"},
        {ScreenName.RESULTS,                                        "gameplay"},
        {ScreenName.RACE_RESULTS,                                   "gameplay"},
        {ScreenName.RACE_GAMEPLAY,                                  "gameplay"},
        {ScreenName.FORCED_UPDATE,                                  "main_menu"},
        {ScreenName.SOFT_UPDATE,                                    "main_menu"},
        {ScreenName.SAVE_CONFLICT,                                  "main_menu"},
        {ScreenName.CONFIRMATION_FACEBOOK_LOGOUT,                   "main_menu"},
        {ScreenName.CONFIRMATION_PURCHASE_COMPLETE,                 "main_menu"},
        {ScreenName.ERROR_NOT_ENOUGH_COINS,                         "main_menu"},
        {ScreenName.ERROR_NOT_ENOUGH_GEMS,                          "main_menu"},
        {ScreenName.ERROR_NO_INTERNET,                              "main_menu"},
        {ScreenName.ERROR_NO_SERVER,                                "main_menu"},
        {ScreenName.ERROR_NO_ADVERT,                                "main_menu"}
    };

    /// <summary>
    /// Looks up the screen's id and area, then reports only when the screen differs from the last
    /// one sent, so calling it repeatedly for the same screen sends one update.
    /// </summary>
    public void UpdateScreen(AnalyticsHelper.ScreenName a_newScreenName)
    {
        string screenName = "uuu";
        // TryGetValue assigns the out variable even when the key is missing, setting it to the
        // string default; both tables list every ScreenName member, so each lookup finds its
        // entry.
        ScreenNameToID.TryGetValue(a_newScreenName, out screenName);

        string screenArea = "unknown";
        ScreenNameToArea.TryGetValue(a_newScreenName, out screenArea);

        // Compares with the previous screen before updating it; for example MAIN_MENU, MAIN_MENU,
        // SHOP sends two updates, not three.
        if (m_previousScreenID != a_newScreenName)
        {
            m_previousScreenID = a_newScreenName;
            // Sends the lowercased enum name together with its area and id, for example SHOP_COINS
            // goes out as "shop_coins", "main_menu", "a53", with false as the last argument.
            AnalyticsManager.Instance.UpdateScreen(a_newScreenName.ToString().ToLower(), screenArea, screenName, false);
        }
    }

    /// <summary>
    /// Static so code without an instance reference can call it; it goes straight to
    /// AnalyticsManager.Instance and does not check Instance of this class.
    /// </summary>
    public static void SetUserProperty(BeanUserProperty a_beanUserProperty, string a_userPropertyValue)
    {
        AnalyticsManager.Instance.SetUserProperty(a_beanUserProperty.ToString().ToLower(), a_userPropertyValue);
    }

    /// <summary>
    /// Sends each onboarding step once per saved record, tracked by its lowercased name in the
    /// persisted trigger list.
    /// </summary>
    public void LogOnboardingStep(OnboardingStep a_step)
    {
        // The list is created in LoadState, so this branch is only reached if the record was
        // replaced with one lacking it, for example through SetData.
        if (m_analyticsHelperDataFactory.Data.m_eventTriggerRecords == null)
        {
            Debug.LogError("Analytics helper initialisation failed");
            return;
        }
        var stepName = a_step.ToString().ToLower();
        // A step already in the list returns before logging, so repeat calls, including those in
        // later sessions, send nothing.
        if (m_analyticsHelperDataFactory.Data.m_eventTriggerRecords.Contains(stepName)) { return; }
        m_analyticsHelperDataFactory.Data.m_eventTriggerRecords.Add(stepName);
        // The step is recorded and saved before the event is sent, so a failure inside LogEvent
        // still leaves the step marked as sent.
        Save();

        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("step", stepName);
        eventProperties.Add("fb_description", stepName);
        eventProperties.Add("fb_content_type", "Onboarding Step");
        // Sends the enum ordinal as an integer, for example LEVEL_UP as 4, next to the lowercased
        // name used for step and fb_description.
        eventProperties.Add("tutorial_step", (int)a_step);

        LogEvent(PredefinedEvent.EventTutorialComplete, eventProperties);
    }

    /// <summary>
    /// Builds the interaction event from the work order, the four equipped cosmetics and the
    /// interaction type.
    /// </summary>
    public void LogWorkOrderInteraction(WorkOrderData workOrderData, CosmeticsManager a_cosmeticsManager, InteractionType a_interactionType, bool a_hasSpecialPackage)
    {
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        // Passes EnvironmentType itself as the value, whereas LogWorkOrderComplete sends its
        // ToString result under the same key.
        eventProperties.Add("area_name", workOrderData.EnvironmentType);
        eventProperties.Add("work_order_id", workOrderData.WorkOrderID);
        eventProperties.Add("work_order_version", workOrderData.Version.ToString().ToLower());
        eventProperties.Add("stack_id", workOrderData.StackID);
        eventProperties.Add("has_special_package", a_hasSpecialPackage.ToString().ToLower());

        eventProperties.Add("time_limit", workOrderData.TimeLimit);
        eventProperties.Add("interaction_type", a_interactionType.ToString());

        // Each slot's item goes through GetItemName, so an empty slot is reported as "error"
        // instead of a missing value.
        eventProperties.Add("skin_equipped", GetItemName(a_cosmeticsManager.GetEquipedSkinGameItem()));
        eventProperties.Add("trail_equipped", GetItemName(a_cosmeticsManager.GetEquipedTrailGameItem()));
        eventProperties.Add("wheel_equipped", GetItemName(a_cosmeticsManager.GetEquipedWheelGameItem()));
        eventProperties.Add("topper_equipped", GetItemName(a_cosmeticsManager.GetEquipedTopperGameItem()));

        LogEvent(EventName.WORK_ORDER_INTERACTION, eventProperties);
    }

    /// <summary>
    /// Returns the item's EditorName, or "error" when the item is null.
    /// </summary>
    private string GetItemName(GCNonConsumableGameItem a_nonConsumableItem)
    {
        string nameString = "error";
        if (a_nonConsumableItem != null) { nameString = a_nonConsumableItem.EditorName; }
        return nameString;
    }

    /// <summary>
    /// Both enums are sent as lowercased names under booster_name and currency.
    /// </summary>
    public void LogBoosterPurchased(BoosterType a_boosterType, BoosterMachineButtonType a_currencyType)
    {
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("booster_name", a_boosterType.ToString().ToLower());
        eventProperties.Add("currency", a_currencyType.ToString().ToLower());

        LogEvent(EventName.BOOSTER_PURCHASED, eventProperties);
    }

    /// <summary>
    /// Builds the end-of-run event from the work order, run result, booster usage, timer and crash
    /// position.
    /// </summary>
    public void LogWorkOrderComplete(WorkOrderData workOrderData, StackManager m_stackManager, GameConfigService a_gameConfigService, BoosterManager a_powerupManager, Timer a_timer, RunResult a_runResult, int a_packagesDeliveredAmount, bool a_isLostDelivered, bool a_isSpecialDelivered, bool a_hasSpecialPackage, bool a_isRewardedAdWatched, VehicleManager a_vehicleManager)
    {
        // Called before the null check, so the request attempt is counted even when the event
        // itself is abandoned.
        UserPropertyEventHelper.Instance.OnRequestAttempt();
        if (workOrderData == null)
        {
            Debug.LogError("Work Order Data is null, a value was expected");
            return;
        }

        // Rounds the gap between duration and elapsed time to whole seconds; Math.Round rounds
        // halves to the even neighbour, so 14.7 gives 15, 0.5 gives 0 and 1.5 gives 2.
        int remainingTimeSeconds = (int)(System.Math.Round(a_timer.DurationSeconds - a_timer.CurrentTimeSeconds));
        // Elapsed time in milliseconds, truncated by the int cast, for example 45.3 seconds gives
        // 45300.
        int remainingTimeMiliseconds = (int) (a_timer.CurrentTimeSeconds * 1000f);

        // When the rounded gap is 0 the two values are swapped and the millisecond value becomes
        // 0. For example, duration 60 and elapsed 59.8 round to 0, so remaining_time is sent as 0,
        // while elapsed 45.3 rounds to 15 and remaining_time is sent as 45300.
        if (remainingTimeSeconds == 0)
        {
            remainingTimeSeconds = remainingTimeMiliseconds;
            remainingTimeMiliseconds = 0;
        }

        // Each booster's usage is sent as "true" or "false"; TURBO_BOOST is reported under the key
        // rocket_car_used.
        string freezeUsed = a_powerupManager.WasBoosterUsed(BoosterType.STACK_FREEZE).ToString().ToLower();
        string miniUsed = a_powerupManager.WasBoosterUsed(BoosterType.MONSTER_MINI).ToString().ToLower();
        string turboUsed = a_powerupManager.WasBoosterUsed(BoosterType.TURBO_BOOST).ToString().ToLower();
        string jumpUsed = a_powerupManager.WasBoosterUsed(BoosterType.JUMP_GLIDE).ToString().ToLower();
        int powerupsStarted = a_powerupManager.StartingPowerupCount();
        int powerupsFinished = a_powerupManager.EndPowerupCount();
        // Stays -1 for a WIN; any other result reads the vehicle position.
        int crashX = -1;
        int crashY = -1;
        if (a_runResult != RunResult.WIN)
        {
            Vector3 crashPosition = a_vehicleManager.GetPosition();
            // The int cast truncates toward zero, so a position of (3.7, -2.4) is sent as 3 and
            // -2; the z component is not sent.
            crashX = (int)crashPosition.x;
            crashY = (int)crashPosition.y;
        }

        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("area_name", workOrderData.EnvironmentType.ToString());
        eventProperties.Add("work_order_version", workOrderData.Version.ToString().ToLower());
        eventProperties.Add("time_limit", workOrderData.TimeLimit);
        eventProperties.Add("work_order_id", workOrderData.WorkOrderID);
        eventProperties.Add("stack_id", workOrderData.StackID);
        eventProperties.Add("result", a_runResult.ToString());
        eventProperties.Add("package_start_count", m_stackManager.GetInitialPackageCount());
        eventProperties.Add("package_delivered_count", a_packagesDeliveredAmount);
        eventProperties.Add("lost_package_delivered", a_isLostDelivered.ToString().ToLower());
        eventProperties.Add("special_package_delivered", a_isSpecialDelivered.ToString().ToLower());
        eventProperties.Add("has_special_package", a_hasSpecialPackage.ToString().ToLower());
        eventProperties.Add("rewarded_ad_continue", a_isRewardedAdWatched.ToString().ToLower());
        eventProperties.Add("freeze_stack_used", freezeUsed);
        eventProperties.Add("monster_mini_used", miniUsed);
        eventProperties.Add("rocket_car_used", turboUsed);
        eventProperties.Add("jump_glide_used", jumpUsed);
        eventProperties.Add("start_booster_count", powerupsStarted);
        eventProperties.Add("end_booster_count", powerupsFinished);
        // The value sent is the millisecond figure worked out above, not the rounded seconds.
        eventProperties.Add("remaining_time", remainingTimeMiliseconds);
        eventProperties.Add("crash_x", crashX);
        eventProperties.Add("crash_y", crashY);

        LogEvent(EventName.WORK_ORDER_COMPLETED, eventProperties);
    }

    /// <summary>
    /// Reports the unlock level both as a string user property and as an integer event parameter,
    /// with the level repeated under fb_level.
    /// </summary>
    public void LogLevelUp(UpgradeUIDataItem a_upgradeItem)
    {
        SetUserProperty(AnalyticsHelper.BeanUserProperty.PLAYER_LEVEL, a_upgradeItem.UnlockLevel.ToString());

        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("player_level", a_upgradeItem.UnlockLevel);
        eventProperties.Add("coin_cost", a_upgradeItem.GoldCost);
        // TokenCostPerType is passed as is, whatever its type.
        eventProperties.Add("token_cost", a_upgradeItem.TokenCostPerType);
        eventProperties.Add("fb_level", a_upgradeItem.UnlockLevel);

        LogEvent(PredefinedEvent.EventLevelUp, eventProperties);
    }

    /// <summary>
    /// Sends the item's EditorName and the lowercased type, rarity and origin; unlike GetItemName,
    /// a null item is not replaced with "error".
    /// </summary>
    public void LogCosmeticEquipped(GCNonConsumableGameItem a_gameItem, CosmeticType a_type, Origin a_origin, IRarityItem a_rarity)
    {
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("cosmetic_name", a_gameItem.EditorName);
        eventProperties.Add("cosmetic_type", a_type.ToString().ToLower());
        eventProperties.Add("cosmetic_rarity", a_rarity.Rarity.ToString().ToLower());
        eventProperties.Add("location", a_origin.ToString().ToLower());

        LogEvent(EventName.COSMETIC_EQUIPPED, eventProperties);
    }

    /// <summary>
    /// Looks up the zone's config to report its advert tag as placement_name next to the lowercased
    /// zone string; a tap does not update any user-property counter.
    /// </summary>
    public void LogRewardedAdTapped(string a_advertZone)
    {
        AdvertZoneConfig advertZoneConfig = AdvertManager.Instance.GetAdvertZoneConfig(a_advertZone);

        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("placement_name", advertZoneConfig.m_advertTag.ToString().ToLower());
        eventProperties.Add("ingame_ad_zone", a_advertZone.ToString().ToLower());

        LogEvent(EventName.REWARDED_AD_TAPPED, eventProperties);
    }

    public void LogRewardedAdComplete(string a_advertZone)
    {
        // Bumps the rewarded-video counter before the event is built, so the count moves even if
        // the zone lookup that follows fails.
        UserPropertyEventHelper.Instance.OnAdCompleted(AdvertTypeEnum.REWARDED_VIDEO);

        AdvertZoneConfig advertZoneConfig = AdvertManager.Instance.GetAdvertZoneConfig(a_advertZone);

        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("placement_name", advertZoneConfig.m_advertTag.ToString().ToLower());
        eventProperties.Add("ingame_ad_zone", a_advertZone.ToString().ToLower());

        LogEvent(EventName.REWARDED_AD_COMPLETED, eventProperties);
    }

    public void LogInterstitialAdComplete(string a_advertZone)
    {
        // Same flow as the rewarded completion, counted as an interstitial.
        UserPropertyEventHelper.Instance.OnAdCompleted(AdvertTypeEnum.INTERSTITIAL);
        AdvertZoneConfig advertZoneConfig = AdvertManager.Instance.GetAdvertZoneConfig(a_advertZone);

        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("placement_name", advertZoneConfig.m_advertTag.ToString().ToLower());
        eventProperties.Add("ingame_ad_zone", a_advertZone.ToString().ToLower());

        LogEvent(EventName.INTERSTITIAL_AD_COMPLETED, eventProperties);
    }

    /// <summary>
    /// Start of a purchase, sent as the predefined begin-checkout event; fb_num_items carries the
    /// numeric price and fb_content_id repeats the product id.
    /// </summary>
    public void LogIAPStart(GCGameItemBase a_gameItem, string a_localised_price, Origin a_origin, float a_price, string a_currencyCode)
    {
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("product_id", a_gameItem.IAPProductID);
        eventProperties.Add("item_name", a_gameItem.Name);
        eventProperties.Add("localised_price", a_localised_price);
        eventProperties.Add("origin", a_origin.ToString().ToLower());
        eventProperties.Add("fb_content_type", a_gameItem.ItemType);
        eventProperties.Add("fb_content_id", a_gameItem.IAPProductID);
        eventProperties.Add("fb_num_items", a_price);
        eventProperties.Add("fb_currency", a_currencyCode);

        LogEvent(PredefinedEvent.EventBeginCheckout, eventProperties);
    }

    /// <summary>
    /// Same keys as LogIAPStart plus validation_state, sent as the predefined purchase event.
    /// </summary>
    public void LogIAPVerified(GCGameItemBase a_gameItem, string a_localised_price, string a_receiptValidationState, Origin a_origin, float a_price, string a_currencyCode)
    {
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("product_id", a_gameItem.IAPProductID);
        eventProperties.Add("item_name", a_gameItem.Name);
        eventProperties.Add("localised_price", a_localised_price);
        eventProperties.Add("validation_state", a_receiptValidationState);
        eventProperties.Add("origin", a_origin.ToString().ToLower());
        eventProperties.Add("fb_content_type", a_gameItem.ItemType);
        eventProperties.Add("fb_content_id", a_gameItem.IAPProductID);
        eventProperties.Add("fb_num_items", a_price);
        eventProperties.Add("fb_currency", a_currencyCode);


        LogEvent(PredefinedEvent.EventEcommercePurchase, eventProperties);
    }

    /// <summary>
    /// Page and origin are sent as lowercased enum names.
    /// </summary>
    public void LogShopViewed(ShopState a_shopPage, Origin a_origin)
    {
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("page", a_shopPage.ToString().ToLower());
        eventProperties.Add("origin", a_origin.ToString().ToLower());
        LogEvent(EventName.SHOP_VIEWED, eventProperties);
    }

    public void LogLovePromptYesOrNo(bool a_bool)
    {
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        // Maps true to "yes" and false to "no".
        eventProperties.Add("choice", a_bool == true ? "yes" : "no");
        LogEvent(EventName.LOVE_PROMPT, eventProperties);
    }

    public void LogDidPlayerRate(bool a_bool)
    {
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        // Maps true to "rate" and false to "close".
        eventProperties.Add("choice", a_bool == true ? "rate" : "close");
        LogEvent(EventName.RATE_PROMPT, eventProperties);
    }

    /// <summary>
    /// Every SocialType is sent as a FACEBOOK_LIKE event, with the type itself only in
    /// content_name.
    /// </summary>
    public void LogSocialPress(Origin a_Origin, SocialType a_socialType)
    {
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("content_name", a_socialType.ToString().ToLower());
        eventProperties.Add("location", a_Origin.ToString().ToLower());
        LogEvent(EventName.FACEBOOK_LIKE, eventProperties);
    }

    /// <summary>
    /// Sends only where the signup happened, as the lowercased origin.
    /// </summary>
    public void LogNewsletterSignup(Origin a_Origin)
    {
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("location", a_Origin.ToString().ToLower());
        LogEvent(EventName.NEWSLETTER_SIGNUP, eventProperties);
    }

    /// <summary>
    /// Sends only where the support request started, as the lowercased origin.
    /// </summary>
    public void LogEmailSupport(Origin a_Origin)
    {
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("location", a_Origin.ToString().ToLower());
        LogEvent(EventName.EMAIL_SUPPORT, eventProperties);
    }

    /// <summary>
    /// Counts the opening, logs it, and for shop openings also moves the tracked screen to the
    /// matching open screen.
    /// </summary>
    public void LogLootOpen(LootBoxType a_lootBoxType, Origin a_origin)
    {
        UserPropertyEventHelper.Instance.OnLootBoxOpened();
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("lootbox_type", a_lootBoxType.ToString().ToLower());
        eventProperties.Add("loot_origin", a_origin.ToString().ToLower());
        Instance.LogEvent(EventName.LOOTBOX_OPEN, eventProperties);

        // Only shop openings change the screen; the free box goes to the free screen and every
        // other box type to the paid one, and UpdateScreen drops it if that screen is already
        // current.
        if (a_origin == Origin.SHOP)
        {
            ScreenName nextScreen = (a_lootBoxType == LootBoxType.FREE_BOX) ? ScreenName.SHOP_LOOTBOX_OPEN_FREE : ScreenName.SHOP_LOOTBOX_OPEN_PAID;
            Instance.UpdateScreen(nextScreen);
        }
    }

    /// <summary>
    /// Registered in Start; the platform is the lowercased ToString of the active social platform,
    /// sent under both registration keys.
    /// </summary>
    private void OnLoginSuccess()
    {
        string loginMethod = UnityEngine.Social.Active.ToString().ToLower();
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("sign_up_method", loginMethod);
        eventProperties.Add("fb_registration_method", loginMethod);
        Instance.LogEvent(PredefinedEvent.EventCompletedRegistration, eventProperties);
    }

    /// <summary>
    /// Sends the same platform string under sign_up_method as a LOGOUT event.
    /// </summary>
    private void OnLoggout()
    {
        string loginMethod = UnityEngine.Social.Active.ToString().ToLower();
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("sign_up_method", loginMethod);
        Instance.LogEvent(EventName.LOGOUT, eventProperties);
    }

    /// <summary>
    /// Reported as an APP_ERROR whose error_id joins "Login Failed " with the platform string.
    /// </summary>
    private void OnLoginFail()
    {
        string errorTag = "Login Failed " + UnityEngine.Social.Active.ToString().ToLower();
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("error_id", errorTag);
        Instance.LogEvent(EventName.APP_ERROR, eventProperties);
    }

    /// <summary>
    /// Reported as an APP_ERROR with a fixed error_id, so every such failure is sent with the same
    /// value.
    /// </summary>
    private void OnNoInternetAvailable()
    {
        string errorTag = "No Internet Available";
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("error_id", errorTag);
        Instance.LogEvent(EventName.APP_ERROR, eventProperties);
    }
}
