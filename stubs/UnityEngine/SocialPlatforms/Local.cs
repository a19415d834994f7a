// Stand-in for Unity's UnityEngine.SocialPlatforms.Local: the platform with no server; signing in
// signs in one local player.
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

            public void Authenticate(Action<bool> a_callback)
            {
                authenticated = true;
                Debug.Log("[Social] Local player signed in");
                if (a_callback != null)
                {
                    a_callback(authenticated);
                }
            }
        }
    }
}
