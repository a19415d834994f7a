using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// Asks the server to grant the player a reward.
    /// </summary>
    [Serializable]
    public class RequestPlayerReward
    {
    }
}
