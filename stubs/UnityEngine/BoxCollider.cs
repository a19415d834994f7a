// Stand-in for Unity's UnityEngine.BoxCollider: a box-shaped 3D collider.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
    }
}
