/*
 * Advert kinds with NONE at zero, so an unset value means NONE.
 */
namespace IxvoVia.Adverts
{
	public enum AdvertTypeEnum
	{
		NONE,
		INTERSTITIAL,
		REWARDED_VIDEO,
		OFFER_WALL,
        BANNER
    }
}
