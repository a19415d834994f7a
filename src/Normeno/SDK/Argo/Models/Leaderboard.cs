using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// The ranks asked for of one leaderboard, best first.
    /// </summary>
    [Serializable]
    public class Leaderboard
    {
        public string leaderboardId;
        public LeaderboardEntry[] entries;
    }
}
