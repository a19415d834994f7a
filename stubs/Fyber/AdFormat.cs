// Stand-in for the Fyber SDK's FyberPlugin.AdFormat: the kinds of ad.
namespace FyberPlugin
{
    public enum AdFormat
    {
        OFFER_WALL,
        REWARDED_VIDEO,
        INTERSTITIAL,
        BANNER
    }
}
