// Stand-in for Unity's UnityEngine.GUI: immediate-mode drawing; nothing is drawn.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }
}
