// Stand-in for Unity's UnityEngine.Renderer: what draws an object; holds its material and order (nothing is drawn).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public Material sharedMaterial { get; set; }

        public Material[] sharedMaterials { get; set; } = new Material[0];

        public int sortingOrder { get; set; }
    }
}
