using System;

namespace Normeno.SDK.Argo.Models
{
    /// <summary>
    /// The bootfile of a client version: where the API is (host name, AWS region), the Cognito
    /// identity pool that signs its calls, and the CDN and newsletter addresses.
    /// </summary>
    [Serializable]
    public class ArgoConfig
    {
        public string apiUrl;
        public string region;
        public string identityPoolId;
        public string cdnBaseUrl;
        public string newsletterUrl;
    }
}
