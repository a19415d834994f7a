// Stand-in for Unity's UnityEngine.UI.RawImage: a graphic showing a texture (the game only switches its object on and off).
namespace UnityEngine.UI
{
    public class RawImage : Graphic
    {
    }
}
