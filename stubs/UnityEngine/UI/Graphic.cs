// Stand-in for Unity's UnityEngine.UI.Graphic: the base of the UI's visible components; holds its colour and whether taps hit it (nothing is drawn).
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        /// <summary>
        /// A UI object always has a RectTransform: its transform becomes one if it was not.
        /// </summary>
        public RectTransform rectTransform
        {
            get { return (RectTransform)gameObject.AddComponent(typeof(RectTransform)); }
        }
    }
}
