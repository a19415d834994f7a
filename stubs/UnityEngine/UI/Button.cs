// Stand-in for Unity's UnityEngine.UI.Button: holds whether it can be pressed; the host invokes onClick when it is tapped.
namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEngine.Events.UnityEvent
        {
        }
    }
}
