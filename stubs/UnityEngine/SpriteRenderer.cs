// Stand-in for Unity's UnityEngine.SpriteRenderer: draws a sprite in the world.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}
