// Stand-in for Unity's UnityEngine.EdgeCollider2D: a 2D collider along a line of points.
namespace UnityEngine
{
    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];
    }
}
