// Stand-in for Unity's UnityEngine.SystemLanguage (the device's language).
namespace UnityEngine
{
    public enum SystemLanguage
    {
        English = 10
    }
}
