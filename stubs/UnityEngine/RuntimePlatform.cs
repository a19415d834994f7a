// Stand-in for Unity's UnityEngine.RuntimePlatform (the members the game names).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11
    }
}
