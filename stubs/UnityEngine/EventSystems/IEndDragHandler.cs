// Stand-in for Unity's UnityEngine.EventSystems.IEndDragHandler: called when the pointer stops dragging it.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
