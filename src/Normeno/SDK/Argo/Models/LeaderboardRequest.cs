using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// Asks for length ranks from startIndex (0 is first place), and the ranks within userRange of
    /// the player's own.
    /// </summary>
    [Serializable]
    public class LeaderboardRequest
    {
        public string leaderboardId;
        public int startIndex;
        public int length;
        public int userRange;
    }
}
