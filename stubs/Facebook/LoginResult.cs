// Stand-in for the Facebook SDK for Unity's login result: what FB.LogInWithReadPermissions
// passes to its callback.
namespace Facebook.Unity
{
    internal class LoginResult : ILoginResult
    {
        public LoginResult(AccessToken a_accessToken, string a_rawResult, bool a_cancelled)
        {
            AccessToken = a_accessToken;
            RawResult = a_rawResult;
            Cancelled = a_cancelled;
        }

        public AccessToken AccessToken { get; private set; }

        public string Error { get { return null; } }

        public bool Cancelled { get; private set; }

        public string RawResult { get; private set; }
    }
}
