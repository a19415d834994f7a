using UnityEngine;

namespace PriraRen.Skeleton.Scores.Providers
{
    /// <summary>
    /// The platform's own leaderboards (the signed-in social platform), shown in its own screen.
    /// </summary>
    public class NativeScoreProvider : PriraRen.Skeleton.Scores.Abstract.AbstractScoreProvider
    {
        public void ShowLeaderboard()
        {
            Social.ShowLeaderboardUI();
        }
    }
}
