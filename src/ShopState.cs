/// <summary>
/// Four shop states, OFFERS at zero through LOOT_BOXES at three.
/// </summary>
public enum ShopState
{
    OFFERS,
    GEMS,
    COINS,
    LOOT_BOXES,
}
