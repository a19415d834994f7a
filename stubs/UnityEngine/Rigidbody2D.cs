// Stand-in for Unity's UnityEngine.Rigidbody2D: a 2D body that holds its motion values; nothing is simulated, so forces have no effect.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        /// <summary>Degrees per second.</summary>
        public float angularVelocity { get; set; }

        public float mass { get; set; } = 1f;

        public Vector2 centerOfMass { get; set; }

        public RigidbodyInterpolation2D interpolation { get; set; }

        public bool simulated { get; set; } = true;

        /// <summary>A force acts in the physics step, which is not simulated.</summary>
        public void AddForce(Vector2 force)
        {
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
        }

        public void AddTorque(float torque)
        {
        }

        /// <summary>
        /// The velocity of a point given in the body's local space: the body's velocity plus its
        /// spin about the centre of mass.
        /// </summary>
        public Vector2 GetRelativePointVelocity(Vector2 relativePoint)
        {
            Vector3 temp_arm = transform.rotation * (Vector3)(relativePoint - centerOfMass);
            return velocity + new Vector2(-temp_arm.y, temp_arm.x) * (angularVelocity * Mathf.Deg2Rad);
        }

        public void Sleep()
        {
        }

        public void WakeUp()
        {
        }
    }
}
