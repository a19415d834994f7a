/// <summary>
/// Three shop tabs: OFFERS explicitly zero, SHOP one, LOOT_BOXES two.
/// </summary>
public enum ShopTab
{
    OFFERS = 0,
    SHOP,
    LOOT_BOXES
}
