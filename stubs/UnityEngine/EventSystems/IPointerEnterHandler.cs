// Stand-in for Unity's UnityEngine.EventSystems.IPointerEnterHandler: called when the pointer enters it.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
