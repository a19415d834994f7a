/*
 * Priorities in ascending numeric order: LOW zero, MEDIUM one, HIGH two.
 */
namespace IxvoVia.PopupManager
{
    public enum PopUpPriority
    {
        LOW,
        MEDIUM,
        HIGH
    }
}
