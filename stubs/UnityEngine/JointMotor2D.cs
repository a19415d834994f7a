// Stand-in for Unity's UnityEngine.JointMotor2D: a 2D joint's motor settings.
namespace UnityEngine
{
    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }

        public float maxMotorTorque { get; set; }
    }
}
