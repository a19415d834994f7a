using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// A device the server has recorded for a user.
    /// </summary>
    [Serializable]
    public class Device
    {
        public string AdvertisingId;
    }
}
