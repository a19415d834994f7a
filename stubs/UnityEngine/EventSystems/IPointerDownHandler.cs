// Stand-in for Unity's UnityEngine.EventSystems.IPointerDownHandler: called when the pointer pressed on it.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
