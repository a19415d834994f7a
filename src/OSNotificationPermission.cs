///
/// Represents the user's decision to accept or reject 
/// iOS local and remote notifications permission. 
///
/// iOS questions the user with an action-forcing modal dialog box 
/// which can't be bypassed or dismissed without making a decision. 
/// The question is asked only once but users can change their 
/// decision later in Settings.
///
public enum OSNotificationPermission
{
    /// <summary>
    /// NotDetermined is 0, so a default value means the question was not yet answered.
    /// </summary>
    NotDetermined = 0,
    Denied = 1,
    Authorized = 2
}
