// Stand-in for the Fyber SDK's FyberPlugin.RewardedVideoRequester: requests a rewarded video.
namespace FyberPlugin
{
    public class RewardedVideoRequester : Requester<RewardedVideoRequester>
    {
        private RewardedVideoRequester() : base(AdFormat.REWARDED_VIDEO)
        {
        }

        public static RewardedVideoRequester Create()
        {
            return new RewardedVideoRequester();
        }

        /// <summary>
        /// The stand-in shows no on-screen notice, so the flag changes nothing here.
        /// </summary>
        public RewardedVideoRequester NotifyUserOnCompletion(bool a_notify)
        {
            return this;
        }
    }
}
