// Stand-in for Unity's UnityEngine.Gizmos: editor drawing aids; nothing is drawn.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }
}
