// Stand-in for Unity's UnityEngine.GUIStyle: how immediate-mode text looks.
namespace UnityEngine
{
    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }

        public int fontSize { get; set; }

        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }
}
