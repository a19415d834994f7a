// Stand-in for Unity's UnityEngine.AnchoredJoint2D: a 2D joint with an anchor point.
namespace UnityEngine
{
    public class AnchoredJoint2D : Joint2D
    {
        public Vector2 anchor { get; set; }

        public bool autoConfigureConnectedAnchor { get; set; } = true;
    }
}
