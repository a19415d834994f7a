// Stand-in for Google Play services' Com.Google.Android.Gms.Common.Api.PendingResult<R>: a result
// still to come. The game names the type only.
namespace Com.Google.Android.Gms.Common.Api
{
    public class PendingResult<R>
    {
    }
}
