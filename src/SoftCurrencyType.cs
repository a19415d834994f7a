/// <summary>
/// Currency kinds: COINS explicitly zero, GEMS one, XP two.
/// </summary>
public enum SoftCurrencyType
{
    COINS = 0,
    GEMS,
    XP
}
