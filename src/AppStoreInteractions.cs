using UnityEngine;

/// <summary>
/// Opens the game's page in the store of the platform it runs on.
/// </summary>
public static class AppStoreInteractions
{
    public static void OpenAppStorePage(int a_iosAppID, string a_androidBundleID)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/id" + a_iosAppID);
        }
        else
        {
            Application.OpenURL("market://details?id=" + a_androidBundleID);
        }
    }

    /// <summary>
    /// On iOS the page opens on its review form; Google Play has no such form in its link, so the
    /// store page opens.
    /// </summary>
    public static void OpenAppStoreReviewPage(int a_iosAppID, string a_androidBundleID)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/id" + a_iosAppID + "?action=write-review");
        }
        else
        {
            OpenAppStorePage(a_iosAppID, a_androidBundleID);
        }
    }
}
