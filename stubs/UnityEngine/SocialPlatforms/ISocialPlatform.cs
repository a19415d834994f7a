// Stand-in for Unity's UnityEngine.SocialPlatforms.ISocialPlatform: a sign-in service.
namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }
}
