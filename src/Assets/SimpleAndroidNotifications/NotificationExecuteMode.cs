/*
 * Three notification timing modes: Inexact zero, Exact one, ExactAndAllowWhileIdle two.
 */
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationExecuteMode
    {
        Inexact,
        Exact,
        ExactAndAllowWhileIdle
    }   
}
