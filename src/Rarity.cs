/// <summary>
/// COMMON is zero, RARE one and EPIC two; NONE is three, so the default is COMMON.
/// </summary>
public enum Rarity
{
    NONE = 3,
    COMMON = 0,
    RARE,
    EPIC
}
