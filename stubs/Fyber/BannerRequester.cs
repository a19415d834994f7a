// Stand-in for the Fyber SDK's FyberPlugin.BannerRequester: requests a banner.
namespace FyberPlugin
{
    public class BannerRequester : Requester<BannerRequester>
    {
        private BannerRequester() : base(AdFormat.BANNER)
        {
        }

        public static BannerRequester Create()
        {
            return new BannerRequester();
        }

        /// <summary>
        /// Nothing is drawn here, so the size changes nothing.
        /// </summary>
        public BannerRequester WithNetworkSize(NetworkBannerSize a_size)
        {
            return this;
        }
    }
}
