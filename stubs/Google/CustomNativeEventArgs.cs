// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.CustomNativeEventArgs: the arguments of a
// loaded custom native ad. The game names the type only.
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
