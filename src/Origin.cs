/// <summary>
/// Twenty-seven origins: NONE is explicitly zero and the rest are implicitly one to twenty-six,
/// ending with OUT_OF_GAME. Adding a value mid-list renumbers every value after it.
/// </summary>
public enum Origin
{
    NONE = 0,
    UPGRADES_SCREEN,
    COSMETICS_SCREEN,
    RUN_COMPLETION,
    LOOT_BOX,
    SHOP,
    DROPPED_CHALLENGE,
    SPECIAL_DELIVERY,
    HUD_SHOP,
    HUD_GEMS,
    HUD_COINS,
    NOT_ENOUGH_GEMS,
    NOT_ENOUGH_COINS,
    TUTORIAL,
    SHOP_TAB,
    SETTINGS,
    LAUNCH_BOOSTER,
    LEVEL_UP,
    PURCHASE_BOOSTER,
    SAVE_BOOSTER,
    CLAIM_LOST_PACKAGE,
    REFRESH_ORDER,
    POPUP,
    SOCIAL_BUTTON,
    LEADERBOARD,
    VIP,
    OUT_OF_GAME
}
