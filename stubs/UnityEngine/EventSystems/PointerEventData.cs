// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData: the pointer event handed to the handlers (the game reads none of its members).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}
