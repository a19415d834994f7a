// Stand-in for Unity's UnityEngine.Sprite: an area of a texture; a placeholder sprite (art is not rebuilt) is an empty area of a blank texture.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; } = new Texture2D(0, 0);

        /// <summary>The area of the texture, in pixels.</summary>
        public Rect rect { get; private set; }

        /// <summary>In pixels from the bottom left of rect.</summary>
        public Vector2 pivot { get; private set; }

        /// <summary>The pivot is given as a fraction of the rect's size.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
        }
    }
}
