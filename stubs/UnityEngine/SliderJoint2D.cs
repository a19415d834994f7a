// Stand-in for Unity's UnityEngine.SliderJoint2D: a 2D joint sliding along a line with a motor and limits; nothing is simulated, so it does not move.
namespace UnityEngine
{
    public class SliderJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor { get; set; }

        public JointTranslationLimits2D limits { get; set; }

        public float jointTranslation { get; }
    }
}
