/*
 * Three notification kinds: DYNAMIC_LINK zero, PUSH_NOTIFICATION one, LOCAL_NOTIFICATION two.
 */
namespace IxvoVia.DeepLinking
{
    public enum NotificationType
    {
        DYNAMIC_LINK,
        PUSH_NOTIFICATION,
        LOCAL_NOTIFICATION
    }
}
