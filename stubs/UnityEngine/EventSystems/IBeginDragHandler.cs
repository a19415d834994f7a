// Stand-in for Unity's UnityEngine.EventSystems.IBeginDragHandler: called when the pointer starts dragging it.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
