using System.Collections.Generic;

namespace ZALVOTEC.Models
{
    /// <summary>
    /// An HTTP answer as the API handler hands it on. statusCode is -1 when no answer came (network
    /// failure), with the error text in body and unityError.
    /// </summary>
    public struct HTTPResponse
    {
        public string requestUrl;
        public int statusCode;
        public Dictionary<string, string> headers;
        public string body;
        public string unityError;

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", statusCode, requestUrl, body);
        }
    }
}
