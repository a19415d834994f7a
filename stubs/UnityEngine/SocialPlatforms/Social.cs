// Stand-in for Unity's UnityEngine.Social: the active social platform, by default the local one
// (UnityEngine.SocialPlatforms.Local) that signs in one local player.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        /// <summary>The platform's leaderboard screen: there is none here, so it is only logged.</summary>
        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: leaderboard UI shown");
        }
    }
}
