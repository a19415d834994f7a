// Stand-in for the Facebook SDK for Unity's Facebook.Unity.AccessToken: the token of the local
// player's current login, null when logged out.
namespace Facebook.Unity
{
    public class AccessToken
    {
        public AccessToken(string a_tokenString)
        {
            TokenString = a_tokenString;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
    }
}
