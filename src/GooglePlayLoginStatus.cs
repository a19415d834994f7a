/// <summary>
/// Login state with LoggedIn at zero, so a default value reads as logged in.
/// </summary>
public enum GooglePlayLoginStatus
{
    LoggedIn,
    LoggedOut
}
