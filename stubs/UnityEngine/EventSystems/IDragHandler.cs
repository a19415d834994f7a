// Stand-in for Unity's UnityEngine.EventSystems.IDragHandler: called when the pointer drags it.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
