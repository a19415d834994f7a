/// <summary>
/// Run states, UNLOCKED at zero through COMPLETE at three, in declaration order.
/// </summary>
public enum RunState
{
    UNLOCKED,
    AVAILABLE,
    LOCKED,
    COMPLETE
}
