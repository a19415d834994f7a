// Stand-in for Unity's UnityEngine.ForceMode: how a 3D force is applied.
namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse = 1
    }
}
