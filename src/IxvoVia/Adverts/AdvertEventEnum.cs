/*
 * Ten advert event kinds, numbered from AVAILABLE at zero to BANNER_HAS_REDIRECTED_USER at nine in
 * declaration order.
 */
namespace IxvoVia.Adverts
{
    public enum AdvertEventEnum
    {
        AVAILABLE,
        NOT_AVAILABLE,
        REQUEST_FAILURE,
        STARTED,
        FINISHED,
        AD_COMPLETE,
        REWARDED_VIDEO_FAILURE,
        BANNER_CLICKED,
        BANNER_ERROR,
        BANNER_HAS_REDIRECTED_USER,
    }
}
