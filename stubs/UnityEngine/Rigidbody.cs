// Stand-in for Unity's UnityEngine.Rigidbody: a 3D body; nothing is simulated, so forces have no effect.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        /// <summary>A force acts in the physics step, which is not simulated.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
        }
    }
}
