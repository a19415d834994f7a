// Stand-in for the Unity UI Extensions' UnityEngine.UI.Extensions.VRInputModule: the VR cursor's
// input module. It keeps the cursor's position and the object under it; a submit presses that
// object's button.
namespace UnityEngine.UI.Extensions
{
    public static class VRInputModule
    {
        public static Vector3 cursorPosition;

        static GameObject s_hovered;

        public static void PointerEnter(GameObject obj)
        {
            s_hovered = obj;
        }

        public static void PointerExit(GameObject obj)
        {
            if (s_hovered == obj) s_hovered = null;
        }

        public static void PointerSubmit(GameObject obj)
        {
            var temp_button = obj.GetComponent<Button>();
            if (temp_button != null && temp_button.interactable) temp_button.onClick.Invoke();
        }
    }
}
