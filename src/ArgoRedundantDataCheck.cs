using UnityEngine;

/// <summary>
/// Finds a fresh install: on its first launch any sign-in identity cached outside the app's own
/// data (it can outlive an uninstall) belongs to an earlier install and should be cleared.
/// </summary>
public static class ArgoRedundantDataCheck
{
    private const string c_checkedKey = "ArgoRedundantDataChecked";

    /// <summary>
    /// True for the whole of the first launch of an install.
    /// </summary>
    public static bool ShouldClearCache
    {
        get;
        private set;
    }

    public static void CheckForRedundantData()
    {
        ShouldClearCache = !PlayerPrefs.HasKey(c_checkedKey);
        PlayerPrefs.SetInt(c_checkedKey, 1);
        PlayerPrefs.Save();
    }
}
