// Stand-in for TextMesh Pro's TMPro.TextMeshProUGUI: holds the text a person reads and its line spacing (nothing is drawn).
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : Graphic
    {
        public string text = "";
        public float lineSpacing;

        public void SetText(string sourceText)
        {
            text = sourceText;
        }
    }
}
