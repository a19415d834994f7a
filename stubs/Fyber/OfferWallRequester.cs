// Stand-in for the Fyber SDK's FyberPlugin.OfferWallRequester: requests an offer wall.
namespace FyberPlugin
{
    public class OfferWallRequester : Requester<OfferWallRequester>
    {
        private OfferWallRequester() : base(AdFormat.OFFER_WALL)
        {
        }

        public static OfferWallRequester Create()
        {
            return new OfferWallRequester();
        }

        /// <summary>
        /// The stand-in's offer wall has no offers to follow, so the flag changes nothing here.
        /// </summary>
        public OfferWallRequester CloseOnRedirect(bool a_close)
        {
            return this;
        }
    }
}
