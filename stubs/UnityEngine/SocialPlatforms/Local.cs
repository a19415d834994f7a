// Stand-in for Unity's UnityEngine.SocialPlatforms.Local: the platform with no server; signing in
// signs in one local player, unless Social.Stub_CancelNextLogin was set.
using System;

namespace UnityEngine.SocialPlatforms
{
    public class Local : ISocialPlatform
    {
        private readonly LocalUser m_localUser = new LocalUser();

        public ILocalUser localUser
        {
            get { return m_localUser; }
        }

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public string userName
            {
                get { return authenticated ? "Local Player" : string.Empty; }
            }

            public string id
            {
                get { return authenticated ? "local_player" : "0"; }
            }

            public void Authenticate(Action<bool> a_callback)
            {
                authenticated = !Social.Stub_CancelNextLogin;
                Social.Stub_CancelNextLogin = false;
                Debug.Log("[Social] Local player " + (authenticated ? "signed in" : "sign-in cancelled"));
                if (a_callback != null)
                {
                    a_callback(authenticated);
                }
            }
        }
    }
}
