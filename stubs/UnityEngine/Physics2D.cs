// Stand-in for Unity's UnityEngine.Physics2D: global 2D physics settings and queries. Nothing is simulated, so casts hit nothing.
namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return new RaycastHit2D();
        }

        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            return new RaycastHit2D();
        }
    }
}
