/// <summary>
/// Six work order states, ACTIVE at zero through NONE at five; the default is ACTIVE, not NONE.
/// </summary>
public enum WorkOrderState
{
    ACTIVE,
    LOCKED,
    UNLOCKABLE,
    TIMED,
    COMPLETE,
    NONE
}
