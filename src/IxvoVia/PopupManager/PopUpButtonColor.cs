/*
 * Three button colors: RED zero, GREEN one, YELLOW two.
 */
namespace IxvoVia.PopupManager
{
    public enum PopUpButtonColor { RED, GREEN, YELLOW }
}
