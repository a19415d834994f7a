/// <summary>
/// Five booster kinds, numbered zero (TURBO_BOOST) to four (STACK_FREEZE).
/// </summary>
public enum BoosterType
{
    TURBO_BOOST,
    JUMP_GLIDE,
    MONSTER_MINI,
    BALLOON_STACK,
    STACK_FREEZE
}
