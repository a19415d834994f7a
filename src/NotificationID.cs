///
/// Notifications are registered to the OS with these IDs
/// and can also be used to access Trigger Conditions through
/// the Settings. They must be unique per notification, so
/// use a new id for new campaigns.
///
public enum NotificationID : int
{
    /// <summary>
    /// Renaming a member keeps its OS ID; changing the number registers a different notification.
    /// </summary>
    TWO_DAYS_NOTIFICATION = 2,
    FIVE_DAYS_NOTIFICATION = 5,
    NINE_DAYS_NOTIFICATION = 9,
    FOURTEEN_DAYS_NOTIFICATION = 13,
    THIRTY_DAYS_NOTIFICATION = 30
}
