// Stand-in for Unity's UnityEngine.Collision: a 3D contact. The host reports only 2D contacts, so none is made.
namespace UnityEngine
{
    public class Collision
    {
        public Vector3 relativeVelocity { get; }
    }
}
