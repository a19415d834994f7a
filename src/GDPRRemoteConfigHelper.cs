/*
 * On Awake, asks a subclass for a minimum version and stores its MAJOR.MINOR text under the key
 * that GDPRVersionHelper loads as the minimum required version.
 */
using UnityEngine;

using Firebase.RemoteConfig;
using GDPR_Manager;

public abstract class GDPRRemoteConfigHelper : MonoBehaviour
{
    void Awake()
    {
        GDPRVersion minGDPRVersion = GetRemoteConfigGDPRVersion();
        SaveState(minGDPRVersion);
    }

    private static void SaveState(GDPRVersion a_minVersion)
    {
        // An invalid version writes nothing, so any minimum stored earlier stays.
        if (a_minVersion.IsValid)
        {
            string gdprVersionString = a_minVersion.ToString();
            PlayerPrefs.SetString(GDPR_Manager.GDPRVersionHelper.c_minVersionFileName, gdprVersionString);
        }
    }

    protected abstract GDPRVersion GetRemoteConfigGDPRVersion();
    
}
