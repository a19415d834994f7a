// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.AdRequest: what an ad load asks for. The game
// names the type only.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }
}
