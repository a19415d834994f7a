using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// A reward the server holds for the player until it is claimed.
    /// </summary>
    [Serializable]
    public class PlayerReward
    {
    }
}
