// Stand-in for Unity's UnityEngine.KeyCode: keys and mouse buttons, with Unity's numbers.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        S = 115,
        Mouse0 = 323
    }
}
