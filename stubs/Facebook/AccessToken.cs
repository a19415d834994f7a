// Stand-in for the Facebook SDK for Unity's Facebook.Unity.AccessToken: the token of the local
// player's current login, null when logged out. As the SDK does, the device keeps it between
// launches (here in PlayerPrefs).
using UnityEngine;

namespace Facebook.Unity
{
    public class AccessToken
    {
        private const string c_savedTokenKey = "Stub_FacebookAccessToken";

        public AccessToken(string a_tokenString)
        {
            TokenString = a_tokenString;
        }

        public static AccessToken CurrentAccessToken
        {
            get { return PlayerPrefs.HasKey(c_savedTokenKey) ? new AccessToken(PlayerPrefs.GetString(c_savedTokenKey)) : null; }
            internal set
            {
                if (value == null) PlayerPrefs.DeleteKey(c_savedTokenKey);
                else PlayerPrefs.SetString(c_savedTokenKey, value.TokenString);
            }
        }

        public string TokenString { get; private set; }
    }
}
