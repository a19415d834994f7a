// Stand-in for Unity's UnityEngine.SocialPlatforms.ILocalUser: the player on this device.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> a_callback);
    }
}
