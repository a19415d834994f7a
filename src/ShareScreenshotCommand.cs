/*
 * Opens the native share sheet with a screenshot path, a fixed message and a link read from remote
 * config, then flags the share attempt for analytics.
 */
using PriraRen.Skeleton;
using PriraRen.Skeleton.Analytics.Managers;

public class ShareScreenshotCommand : AbstractCommand
{
    public ShareScreenshotCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
    }

    protected override void Execute(object[] a_data)
    {
    }

    private void ShareScreenshot( string a_screenShotPath )
    {
        NativeShare.Share("Sharing Screenshot", "Made it with seconds to spare! Another happy customer. Think you can beat my time? #ElveDorDelivery " + GenerateDynamicLinkForSharing(),
            a_screenShotPath, string.Empty, "text/html", false);

        AnalyticsHelper.IsShareAttempt = true;
    }

    // Generates Dynamic Link for sharing.
    private string GenerateDynamicLinkForSharing()
    {
        // Starts empty and is passed by ref so the remote config lookup for the NativeShare_Link
        // key can fill it. The returned value is whatever the lookup leaves there, and it is
        // appended to the share message.
        string l_urlLink = string.Empty;
        RemoteConfigValueManager.RemoteConfigValue l_remoteConfigValue = new RemoteConfigValueManager.RemoteConfigValue("NativeShare_Link", "DefaultValue");
        RemoteConfigManager.Instance.TryGetConfigValue(l_remoteConfigValue, ref l_urlLink);

        return l_urlLink;
    }
}
