// Stand-in for Unity's UnityEngine.U2D.SpriteAtlas: a packed set of sprites; its art is not rebuilt, so each sprite asked for is a blank placeholder with that name.
namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name)
        {
            return new Sprite { name = name };
        }
    }
}
