// Stand-in for the Fyber SDK's FyberPlugin.InterstitialRequester: requests an interstitial.
namespace FyberPlugin
{
    public class InterstitialRequester : Requester<InterstitialRequester>
    {
        private InterstitialRequester() : base(AdFormat.INTERSTITIAL)
        {
        }

        public static InterstitialRequester Create()
        {
            return new InterstitialRequester();
        }
    }
}
