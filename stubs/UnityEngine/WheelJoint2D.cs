// Stand-in for Unity's UnityEngine.WheelJoint2D: a wheel's 2D joint with its motor and suspension; nothing is simulated, so the wheel does not turn.
namespace UnityEngine
{
    public class WheelJoint2D : AnchoredJoint2D
    {
        public JointMotor2D motor { get; set; }

        public bool useMotor { get; set; }

        public JointSuspension2D suspension { get; set; }

        public float jointSpeed { get; }
    }
}
