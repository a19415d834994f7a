using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// This device, sent with a save when the user does not list it yet.
    /// </summary>
    [Serializable]
    public class DeviceModel
    {
        public string advertisingId;
        public string clientVersion;
        public string model;
        public string OS;
        public string platform;
    }
}
