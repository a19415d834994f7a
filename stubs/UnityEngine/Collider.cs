// Stand-in for Unity's UnityEngine.Collider: a 3D shape.
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
