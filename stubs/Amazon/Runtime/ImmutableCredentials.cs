// Stand-in for the AWS SDK's Amazon.Runtime.ImmutableCredentials: a set of AWS keys and session
// token, used to sign requests.
namespace Amazon.Runtime
{
    public class ImmutableCredentials
    {
        public string AccessKey { get; private set; }
        public string SecretKey { get; private set; }
        public string Token { get; private set; }

        public ImmutableCredentials(string a_accessKey, string a_secretKey, string a_token)
        {
            AccessKey = a_accessKey;
            SecretKey = a_secretKey;
            Token = a_token;
        }
    }
}
