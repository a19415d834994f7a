// Stand-in for Unity's UnityEngine.Joint2D: a 2D joint linking its body to another.
namespace UnityEngine
{
    [RequireComponent(typeof(Rigidbody2D))]
    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }

        public float breakForce { get; set; } = Mathf.Infinity;
    }
}
