// Stand-in for the Fyber SDK's FyberPlugin.Requester<T>: the base of the ad requesters. A request is
// answered on the next frame: AdAvailable with a ready ad, or AdNotAvailable when
// Fyber.Stub_AdsAvailable is false, or RequestFail when the SDK was not started.
using UnityEngine;

namespace FyberPlugin
{
    public abstract class Requester<T> where T : Requester<T>
    {
        private readonly AdFormat m_format;
        private string m_placementId;

        protected Requester(AdFormat a_format)
        {
            m_format = a_format;
        }

        public T WithPlacementId(string a_placementId)
        {
            m_placementId = a_placementId;
            return (T)this;
        }

        public void Request()
        {
            FyberLogger.Log("Requesting " + m_format + " for placement " + m_placementId);
            bool temp_started = Fyber.s_startedAppId != null;
            bool temp_available = Fyber.Stub_AdsAvailable;
            Ad temp_ad = m_format == AdFormat.BANNER ? new BannerAd(m_placementId) : new Ad(m_format, m_placementId);
            Engine.RunNextFrame(delegate
            {
                if (!temp_started)
                {
                    FyberCallback.RaiseRequestFail(new RequestError("The SDK was not started"));
                }
                else if (temp_available)
                {
                    FyberCallback.RaiseAdAvailable(temp_ad);
                }
                else
                {
                    FyberCallback.RaiseAdNotAvailable(temp_ad.AdFormat);
                }
            });
        }
    }
}
