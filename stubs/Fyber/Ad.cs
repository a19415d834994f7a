// Stand-in for the Fyber SDK's FyberPlugin.Ad: an ad that is ready to play. Playing it here shows
// nothing: it starts, and on the next frame closes finished with status OK.
using UnityEngine;

namespace FyberPlugin
{
    public class Ad
    {
        public AdFormat AdFormat { get; private set; }
        public string PlacementId { get; private set; }

        internal Ad(AdFormat a_format, string a_placementId)
        {
            AdFormat = a_format;
            PlacementId = a_placementId;
        }

        public virtual void Start()
        {
            FyberLogger.Log("Playing " + AdFormat + " for placement " + PlacementId);
            Engine.RunNextFrame(delegate
            {
                FyberCallback.RaiseAdStarted(this);
                Engine.RunNextFrame(delegate
                {
                    FyberCallback.RaiseAdFinished(new AdResult(AdFormat, AdStatus.OK, "CLOSE_FINISHED"));
                });
            });
        }
    }
}
