// Stand-in for the Fyber SDK's FyberPlugin.FyberCallback: the static events the SDK raises for ad
// requests and ads. The native, banner-click and banner-error events have no source here.
using System;

namespace FyberPlugin
{
    public static class FyberCallback
    {
        public static event Action<string> NativeError;
        public static event Action<Ad> AdAvailable;
        public static event Action<AdFormat> AdNotAvailable;
        public static event Action<RequestError> RequestFail;
        public static event Action<Ad> AdStarted;
        public static event Action<AdResult> AdFinished;
        public static event Action<BannerAd> BannerAdClicked;
        public static event Action<BannerAd, string> BannerAdError;
        public static event Action<BannerAd> BannerAdLeftApplication;

        internal static void RaiseAdAvailable(Ad a_ad)
        {
            if (AdAvailable != null)
            {
                AdAvailable(a_ad);
            }
        }

        internal static void RaiseAdNotAvailable(AdFormat a_format)
        {
            if (AdNotAvailable != null)
            {
                AdNotAvailable(a_format);
            }
        }

        internal static void RaiseRequestFail(RequestError a_error)
        {
            if (RequestFail != null)
            {
                RequestFail(a_error);
            }
        }

        internal static void RaiseAdStarted(Ad a_ad)
        {
            if (AdStarted != null)
            {
                AdStarted(a_ad);
            }
        }

        internal static void RaiseAdFinished(AdResult a_result)
        {
            if (AdFinished != null)
            {
                AdFinished(a_result);
            }
        }
    }
}
