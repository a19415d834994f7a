using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// One game model of a cloud user: its type name and its JSON.
    /// </summary>
    [Serializable]
    public class UserData
    {
        public string name;
        public string json;
    }
}
