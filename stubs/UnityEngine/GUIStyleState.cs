// Stand-in for Unity's UnityEngine.GUIStyleState: a GUIStyle's look in one state.
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }
}
