// Stand-in for the Facebook SDK for Unity's login result: what FB.LogInWithReadPermissions
// passes to its callback: a login with no access token was cancelled.
namespace Facebook.Unity
{
    internal class LoginResult : ILoginResult
    {
        public LoginResult(AccessToken a_accessToken, string a_rawResult)
        {
            AccessToken = a_accessToken;
            RawResult = a_rawResult;
        }

        public AccessToken AccessToken { get; private set; }

        public string Error { get { return null; } }

        public bool Cancelled { get { return AccessToken == null; } }

        public string RawResult { get; private set; }
    }
}
