using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// A named app config the server holds.
    /// </summary>
    [Serializable]
    public class Config
    {
    }
}
