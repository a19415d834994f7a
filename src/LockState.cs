/// <summary>
/// Five lock states, UNLOCKED at zero through UNAVAILABLE at four; the default is UNLOCKED.
/// </summary>
public enum LockState
{
    UNLOCKED,
    AVAILABLE,
    WAITING,
    LOCKED,
    UNAVAILABLE
}
