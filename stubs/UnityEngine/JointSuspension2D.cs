// Stand-in for Unity's UnityEngine.JointSuspension2D: a wheel joint's suspension spring.
namespace UnityEngine
{
    public struct JointSuspension2D
    {
        public float dampingRatio { get; set; }

        public float frequency { get; set; }
    }
}
