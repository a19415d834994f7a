// Stand-in for Google Play services' Com.Google.Android.Gms.Common.Api.GoogleApiClient: the
// connection to Play services. The game names the type only.
namespace Com.Google.Android.Gms.Common.Api
{
    public class GoogleApiClient
    {
    }
}
