// Stand-in for Unity's UnityEngine.FixedJoint2D: a 2D joint holding two bodies together with a spring.
namespace UnityEngine
{
    public class FixedJoint2D : AnchoredJoint2D
    {
        public float dampingRatio { get; set; }

        public float frequency { get; set; }
    }
}
