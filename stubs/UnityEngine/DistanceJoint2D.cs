// Stand-in for Unity's UnityEngine.DistanceJoint2D: a 2D joint keeping two bodies apart by a distance.
namespace UnityEngine
{
    public class DistanceJoint2D : AnchoredJoint2D
    {
    }
}
