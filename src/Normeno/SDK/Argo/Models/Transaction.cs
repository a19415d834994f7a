using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// A player transaction logged for analytics.
    /// </summary>
    [Serializable]
    public class Transaction
    {
    }
}
