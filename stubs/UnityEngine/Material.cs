// Stand-in for Unity's UnityEngine.Material: a blank placeholder for a drawing material (art is not rebuilt).
namespace UnityEngine
{
    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }
}
