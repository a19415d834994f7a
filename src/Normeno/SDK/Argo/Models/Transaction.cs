using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// A player transaction logged for analytics: the item and the quantity that changed hands.
    /// </summary>
    [Serializable]
    public class Transaction
    {
        public string itemId;
        public int quantity;
    }
}
