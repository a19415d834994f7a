// Stand-in for Unity's UnityEngine.TextAsset: a text file asset.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset()
        {
        }

        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; } = "";
    }
}
