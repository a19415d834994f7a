using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// Base of the game's data models that are saved on the device and synced with Argo.
    /// </summary>
    [Serializable]
    public class BaseModel
    {
    }
}
