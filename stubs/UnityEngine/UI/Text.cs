// Stand-in for Unity's UnityEngine.UI.Text: holds the text a person reads (nothing is drawn).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }
}
