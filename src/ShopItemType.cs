/// <summary>
/// Nine shop item kinds, OFFERS_STARTER at zero through VIP_PASS at eight.
/// </summary>
public enum ShopItemType
{
    OFFERS_STARTER,
    OFFERS_SPENDER,
    OFFERS_VIP,
    IAP_GEMS,
    IAP_COINS,
    BOXES_FREE,
    BOXES_LOOT,
    REMOVE_ADS,
    VIP_PASS
}
