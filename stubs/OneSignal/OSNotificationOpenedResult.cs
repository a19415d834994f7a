// Stand-in for the OneSignal Unity SDK's OSNotificationOpenedResult: what a notification-opened
// handler receives. No notification arrives here, so it carries nothing.
public class OSNotificationOpenedResult
{
}
