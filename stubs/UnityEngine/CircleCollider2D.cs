// Stand-in for Unity's UnityEngine.CircleCollider2D: a circle-shaped 2D collider.
namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
    }
}
