using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// One score posted to each of the leaderboards named.
    /// </summary>
    [Serializable]
    public class SaveScoreRequest
    {
        public string[] leaderboardIds;
        public float score;
    }
}
