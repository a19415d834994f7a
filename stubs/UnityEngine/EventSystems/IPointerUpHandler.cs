// Stand-in for Unity's UnityEngine.EventSystems.IPointerUpHandler: called when the pointer released after a press on it.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
