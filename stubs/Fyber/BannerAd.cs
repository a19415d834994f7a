// Stand-in for the Fyber SDK's FyberPlugin.BannerAd: a banner that is ready to show. Nothing is
// drawn here; its showing, hiding and removal are logged.
using UnityEngine;

namespace FyberPlugin
{
    public class BannerAd : Ad
    {
        private bool m_atTop;

        internal BannerAd(string a_placementId) : base(AdFormat.BANNER, a_placementId)
        {
        }

        public BannerAd DisplayAtTop()
        {
            m_atTop = true;
            return this;
        }

        public BannerAd DisplayAtBottom()
        {
            m_atTop = false;
            return this;
        }

        /// <summary>
        /// A banner starts and stays up; it does not finish.
        /// </summary>
        public override void Start()
        {
            FyberLogger.Log("Banner " + PlacementId + " shown at the " + (m_atTop ? "top" : "bottom"));
            Engine.RunNextFrame(delegate
            {
                FyberCallback.RaiseAdStarted(this);
            });
        }

        public void Hide()
        {
            FyberLogger.Log("Banner " + PlacementId + " hidden");
        }

        public void Show()
        {
            FyberLogger.Log("Banner " + PlacementId + " shown again");
        }

        public void Destroy()
        {
            FyberLogger.Log("Banner " + PlacementId + " removed");
        }
    }
}
