// Stand-in for the Fyber SDK's FyberPlugin.AdMobNetworkBannerSizes: AdMob's banner sizes.
namespace FyberPlugin
{
    public static class AdMobNetworkBannerSizes
    {
        /// <summary>
        /// AdMob's standard banner, 320 by 50.
        /// </summary>
        public static readonly NetworkBannerSize BANNER = new NetworkBannerSize(new AdSize(320, 50));
    }
}
