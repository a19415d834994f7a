/*
 * Holds references to an icon image, a button and a name label for one item; it has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemController : MonoBehaviour
{
    public Image Icon;
    public Button Button;
    public Text Name;
}
