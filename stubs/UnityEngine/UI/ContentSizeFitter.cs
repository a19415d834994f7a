// Stand-in for Unity's UnityEngine.UI.ContentSizeFitter: sizes its object to its content in Unity; here it is only switched on and off.
namespace UnityEngine.UI
{
    public class ContentSizeFitter : MonoBehaviour
    {
    }
}
