// Stand-in for Unity's UnityEngine.RaycastHit2D: what a 2D cast hit; 0 distance when it hit nothing.
namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public float distance { get; }
    }
}
