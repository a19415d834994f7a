using PriraRen.Skeleton.Analytics.Managers;
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Handles when a new version is released or playing the same version for a check to see if asset bundles &
/// remote config usage can be activated.
/// This system exists since application version was designated as the reset point, so whenever a new
/// app is released, we need to reset our data.  When the remote config file changes, Firebase doesn't
/// reset it's cache and we get corrupted data.  For a remote config change, the app must be released again
/// or app data must be changed, which is what this file checks.
/// </summary>
public class RemoteConfigVersioningHelper
{
    // Const
    private const string c_lastVersionSaveKey = "AssetBundleVersioningHelper_AppLastVersion";
    private const string c_lastUpdateDateTimeSaveKey = "AssetBundleVersioningHelper_AppLastUpdateDateTime";
    private const string c_canUseRemoteConfigSaveKey = "AssetBundleVersioningHelper_CanUseRemoteConfig";

    // variables
    private static DateTime s_lastUpdateDateTime;
    private static bool s_canUseRemoteConfig = false;
    private static bool s_init = false;
    private static bool s_firstLoad = false;

    /// <summary>
    ///  Checks the app version vs the last version last played.  The app version
    ///  should tell us exactly the last time an app was released.
    /// </summary>
    public static bool CanUseRemoteConfig(Action a_onNewAppVersion)
    {
        if (!s_init)
        {
            // show that this is the first load.
            s_firstLoad = !PlayerPrefs.HasKey(c_lastUpdateDateTimeSaveKey);

            Debug.Log("AssetBundleVersioningHelper - s_firstLoad =" + s_firstLoad);

            // attempts to load the last update time, if the saved last update time is not found
            LoadLastAppUpdateTime();

            // checks to see if the app has been updated
            CheckForAppUpdate(a_onNewAppVersion);

            s_init = true;
        }

        // Once the flag becomes true it stays true for the session, and Firebase is not checked
        // again.
        if (!s_canUseRemoteConfig)
        {
            // checks if firebase config is up to date
            CheckForUpdatedFireBaseConfig();
        }

        Debug.Log("Can use Remote Config = " + s_canUseRemoteConfig);
        return s_canUseRemoteConfig;
    }

    /// <summary>
    ///  Loads the last time the app was updated, if one exists.
    /// </summary>
    private static void LoadLastAppUpdateTime()
    {
        Debug.Log("AssetBundleVersioningHelper - run LoadLastAppUpdateTime");

        if (s_firstLoad)
        {
            // The install time is set to when the process started, so a fetch made earlier in this
            // session still counts as newer.
            s_lastUpdateDateTime = GetAppStartTime();
            PlayerPrefs.SetString(c_lastUpdateDateTimeSaveKey, s_lastUpdateDateTime.ToString(CultureInfo.InvariantCulture));
            Debug.Log("AssetBundleVersioningHelper - LoadLastAppUpdateTime - last update created");
        }
        else
        {
            var lastUpdateTime = PlayerPrefs.GetString(c_lastUpdateDateTimeSaveKey);
            // This parses with the invariant culture, the same one the value was written with.
            // If parsing fails, s_lastUpdateDateTime keeps its earlier value,
            // default(DateTime) on a fresh start.
            if (DateTime.TryParse(lastUpdateTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out s_lastUpdateDateTime))
            {
                Debug.Log("AssetBundleVersioningHelper - LoadLastAppUpdateTime - last update exist");
            }
            else
            {
                Debug.LogError("AssetBundleVersioningHelper - Unable to parse datetime correctly with value - " + lastUpdateTime);
            }
        }
    }

    /// <summary>
    ///  Returns the time the app was started
    /// </summary>
    private static DateTime GetAppStartTime()
    {
        // Example: if the process has run for 30 s, this returns UtcNow minus 30 s.
        return DateTime.UtcNow.AddSeconds(-Time.realtimeSinceStartup);
    }

    /// <summary>
    ///  Checks the app version and sets values based on what was last run.
    /// </summary>
    private static void CheckForAppUpdate(Action a_onNewAppVersion)
    {
        Debug.Log("AssetBundleVersioningHelper - run CheckForAppUpdate");

        // first time run
        if (s_firstLoad)
        {
            VersionUpdated(a_onNewAppVersion);
            Debug.Log("AssetBundleVersioningHelper - CheckForAppUpdate - first load");
        }
        else
        {
            var lastAppVersion = PlayerPrefs.GetString(c_lastVersionSaveKey);

            if (lastAppVersion == Application.version)
            {
                // matching version, firebase could have updated
                s_canUseRemoteConfig = bool.Parse(PlayerPrefs.GetString(c_canUseRemoteConfigSaveKey));
                Debug.Log("AssetBundleVersioningHelper - CheckForAppUpdate - matching version");
            }
            else
            {
                // versions don't match, app released, reset canUse value to false and set date time to now
                VersionUpdated(a_onNewAppVersion);
                // Both the in-memory and the saved update time are set to the app start time.
                s_lastUpdateDateTime = GetAppStartTime();
                PlayerPrefs.SetString(c_lastUpdateDateTimeSaveKey, s_lastUpdateDateTime.ToString(CultureInfo.InvariantCulture));
                Debug.Log("AssetBundleVersioningHelper - CheckForAppUpdate - non matching version");
            }
        }
    }

    /// <summary>
    ///  Version is different from previous version run.  Logs new version and disables remote config use.
    /// </summary>
    private static void VersionUpdated(Action a_onNewAppVersion)
    {
        PlayerPrefs.SetString(c_lastVersionSaveKey, Application.version);
        SetCanUseRemoteConfig(false);

        // The callback is called without a null check, so callers must pass one.
        a_onNewAppVersion();
    }

    /// <summary>
    ///  Checks firebase for an updated remote config.
    /// </summary>
    private static void CheckForUpdatedFireBaseConfig()
    {
        Debug.Log("AssetBundleVersioningHelper - run CheckForUpdatedFireBaseConfig");

        // Only a successful last fetch can enable remote config. A failed or throttled fetch
        // leaves the current state as it is.
        if (Firebase.RemoteConfig.FirebaseRemoteConfig.Info.LastFetchStatus == Firebase.RemoteConfig.LastFetchStatus.Success)
        {
            DateTime fetchTime;

            try
            {
                // retries to get fetch time
                fetchTime = Firebase.RemoteConfig.FirebaseRemoteConfig.Info.FetchTime;
            }
            catch (Exception)
            {
                // can't use remote config, it hasn't fetched yet
                Debug.Log("AssetBundleVersioningHelper - CheckForUpdatedFireBaseConfig - no saved fetch time");
                return;
            }

            Debug.Log("AssetBundleVersioningHelper - CheckForUpdatedFireBaseConfig - last update time = " + s_lastUpdateDateTime.ToString() + " - fetchtime = " + fetchTime.ToString());

            // fetch time was after last time updated, connection to internet must have been made, enable config
            if (DateTime.Compare(fetchTime, s_lastUpdateDateTime) > 0)
            {
                SetCanUseRemoteConfig(true);
                Debug.Log("AssetBundleVersioningHelper - CheckForUpdatedFireBaseConfig - set firebase use enabled");
            }
        }
    }

    /// <summary>
    ///  Sets whether the remote config can be used.
    /// </summary>
    private static void SetCanUseRemoteConfig(bool a_canUse)
    {
        Debug.Log("AssetBundleVersioningHelper - run SetCanUseRemoteConfig - a_canUse = " + a_canUse);
        // This is stored as "True" or "False" so that bool.Parse can read it back in
        // CheckForAppUpdate.
        PlayerPrefs.SetString(c_canUseRemoteConfigSaveKey, a_canUse.ToString());
        s_canUseRemoteConfig = a_canUse;
    }
}
