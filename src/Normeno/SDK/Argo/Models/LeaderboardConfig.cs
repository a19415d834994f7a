using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// A leaderboard of the game and the period its scores run over (dateType, e.g. "weekly").
    /// </summary>
    [Serializable]
    public class LeaderboardConfig
    {
        public string leaderboardId;
        public string dateType;
    }
}
