// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.AdFailedToLoadEventArgs: the arguments of a
// failed ad load. The game names the type only.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
