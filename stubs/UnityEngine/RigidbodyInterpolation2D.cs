// Stand-in for Unity's UnityEngine.RigidbodyInterpolation2D: how a 2D body's drawn motion is smoothed.
namespace UnityEngine
{
    public enum RigidbodyInterpolation2D
    {
        Interpolate = 1
    }
}
