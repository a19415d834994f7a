// Stand-in for the Unity UI Extensions' UnityEngine.UI.Extensions.VRInputModule: the VR cursor's
// input module. It keeps the cursor's position; a submit presses the object's button. Hovering
// changes nothing, as nothing is drawn.
namespace UnityEngine.UI.Extensions
{
    public static class VRInputModule
    {
        public static Vector3 cursorPosition;

        public static void PointerEnter(GameObject obj)
        {
        }

        public static void PointerExit(GameObject obj)
        {
        }

        public static void PointerSubmit(GameObject obj)
        {
            var temp_button = obj.GetComponent<Button>();
            if (temp_button != null && temp_button.interactable) temp_button.onClick.Invoke();
        }
    }
}
