/// <summary>
/// Four panel variants, SKIP_TIME explicitly zero through NOT_ENOUGH_GEMS at three.
/// </summary>
public enum SpecialPackagePanel
{
    SKIP_TIME = 0,
    SLOTS_FULL,
    UNLOCK_SLOT,
    NOT_ENOUGH_GEMS
}
