// Stand-in for Unity's UnityEngine.Collision: a 3D contact the host reports.
namespace UnityEngine
{
    public class Collision
    {
        public Vector3 relativeVelocity { get; internal set; }
    }
}
