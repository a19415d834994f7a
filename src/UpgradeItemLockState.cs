/// <summary>
/// Upgrade lock states, LOCKED at zero through COMPLETE at three; the default is LOCKED.
/// </summary>
public enum UpgradeItemLockState
{
    LOCKED = 0,
    NOT_READY,
    READY,
    COMPLETE
}
