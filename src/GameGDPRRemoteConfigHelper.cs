using GDPR_Manager;
using PriraRen.Skeleton.Analytics.Managers;

/// <summary>
/// The game's source of the minimum privacy policy version: the remote config value
/// "gdpr_min_version". With no such value (offline, or never set) the version is invalid and the
/// stored minimum stays as it was.
/// </summary>
public class GameGDPRRemoteConfigHelper : GDPRRemoteConfigHelper
{
    private static RemoteConfigValueManager.RemoteConfigValue m_minVersionValue = new RemoteConfigValueManager.RemoteConfigValue("gdpr_min_version", string.Empty);

    protected override GDPRVersion GetRemoteConfigGDPRVersion()
    {
        string temp_version = string.Empty;
        RemoteConfigManager.Instance.TryGetConfigValue(m_minVersionValue, ref temp_version);
        return new GDPRVersion(temp_version);
    }
}
