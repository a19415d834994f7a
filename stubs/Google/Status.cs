// Stand-in for Google Play services' Com.Google.Android.Gms.Common.Api.Status: the outcome of a
// Play services call. The game names the type only.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
