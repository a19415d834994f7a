// Stand-in for Unity's UnityEngine.UI.VerticalLayoutGroup: holds the spacing between its children (no layout here).
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : MonoBehaviour
    {
        public float spacing;
    }
}
