// Stand-in for Unity's UnityEngine.RectTransform: a UI transform's anchors, pivot, size and
// anchored position, and the rectangle they give (no layout pass runs).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            // Here anchoredPosition and localPosition are the same x and y; in Unity they differ
            // by how far the anchors' reference point sits from the parent's pivot, so they only
            // agree when that offset is zero.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set
            {
                var temp_offset = value - offsetMin;
                sizeDelta -= temp_offset;
                anchoredPosition += Vector2.Scale(temp_offset, Vector2.one - pivot);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
            set
            {
                var temp_offset = value - offsetMax;
                sizeDelta += temp_offset;
                anchoredPosition += Vector2.Scale(temp_offset, pivot);
            }
        }

        /// <summary>
        /// The rectangle in local space: the parent's size between the anchors plus sizeDelta.
        /// </summary>
        public Rect rect
        {
            get
            {
                var temp_parent = parent as RectTransform;
                var temp_parentSize = temp_parent == null ? Vector2.zero : temp_parent.rect.size;
                var temp_size = Vector2.Scale(temp_parentSize, anchorMax - anchorMin) + sizeDelta;
                return new Rect(-pivot.x * temp_size.x, -pivot.y * temp_size.y, temp_size.x, temp_size.y);
            }
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            var temp_rect = rect;
            fourCornersArray[0] = new Vector3(temp_rect.xMin, temp_rect.yMin, 0f);
            fourCornersArray[1] = new Vector3(temp_rect.xMin, temp_rect.yMax, 0f);
            fourCornersArray[2] = new Vector3(temp_rect.xMax, temp_rect.yMax, 0f);
            fourCornersArray[3] = new Vector3(temp_rect.xMax, temp_rect.yMin, 0f);
        }
    }
}
