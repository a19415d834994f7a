using UnityEngine;

/// <summary>
/// Makes the app's settings asset reachable from anywhere once its scene has woken.
/// </summary>
public class AppConfigManager : MonoBehaviour
{
    [SerializeField]
    private GlobalAppSettings m_globalAppSettings;

    public static GlobalAppSettings GlobalAppSettingsInstance
    {
        get;
        private set;
    }

    private void Awake()
    {
        GlobalAppSettingsInstance = m_globalAppSettings;
    }
}
