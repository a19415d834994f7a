/// <summary>
/// Bonus labels with NONE explicitly zero, so an unset label is NONE.
/// </summary>
public enum ShopBonusLabel
{
    NONE = 0,
    POPULAR,
    BEST_VALUE
}
