// Stand-in for Unity's UnityEngine.UI.Image: holds its sprite and fill amount (nothing is drawn).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        float m_fillAmount = 1f;

        public float fillAmount
        {
            get { return m_fillAmount; }
            set { m_fillAmount = Mathf.Clamp01(value); }
        }
    }
}
