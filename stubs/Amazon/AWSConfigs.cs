// Stand-in for the AWS SDK for Unity's Amazon.AWSConfigs: the SDK's global settings. Only the HTTP
// client choice is set by the game; nothing here sends HTTP.
namespace Amazon
{
    public static class AWSConfigs
    {
        public enum HttpClientOption
        {
            UnityWebRequest
        }

        public static HttpClientOption HttpClient { get; set; }
    }
}
