// Stand-in for Unity's UnityEngine.EventSystems.IPointerExitHandler: called when the pointer leaves it.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
