///
/// Facebook status used as a proxy for Unity's NetworkReachability.
///

public enum FacebookLoginStatus
{
    /// <summary>
    /// LoggedIn is 0, so a default value reads as logged in.
    /// </summary>
    LoggedIn,
    LoggedOut
}
