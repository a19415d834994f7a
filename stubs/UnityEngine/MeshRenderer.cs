// Stand-in for Unity's UnityEngine.MeshRenderer: draws the mesh of its MeshFilter.
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
