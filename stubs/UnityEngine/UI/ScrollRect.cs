// Stand-in for Unity's UnityEngine.UI.ScrollRect: holds its content and scroll position; drags move nothing (no layout here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        public float verticalNormalizedPosition;

        public void OnBeginDrag(PointerEventData eventData)
        {
        }

        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}
