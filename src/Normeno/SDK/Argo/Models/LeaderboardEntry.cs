using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// One rank of a leaderboard; position 1 is first place.
    /// </summary>
    [Serializable]
    public class LeaderboardEntry
    {
        public int position;
        public string username;
        public float score;
        public string avatarUrl;
    }
}
