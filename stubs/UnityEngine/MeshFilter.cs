// Stand-in for Unity's UnityEngine.MeshFilter: gives a MeshRenderer its mesh.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }
}
