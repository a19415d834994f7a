/// <summary>
/// Twenty-three states numbered zero (LOAD) to twenty-two (VIP) in declaration order. Inserting a
/// value renumbers every later one, and the default zero is LOAD.
/// </summary>
public enum GameState
{
    LOAD,
    TUTORIAL_INTRO,
    TUTORIAL_LOAD,
    TUTORIAL_READY,
    TUTORIAL_START,
    TUTORIAL_PLAY,
    TUTORIAL_COMPLETE,
    TUTORIAL_OUTRO,
    MENU_WORKORDER_SELECT,
    MENU_VEHICLE_UPGRADE,
    MENU_VEHICLE_COSMETICS,
    MENU_LEADERBOARD,
    MENU_SHOP,
    MENU_BOOSTER_MACHINE,
    MENU_SETTINGS,
    GAME_READY,
    GAME_COUNTDOWN,
    GAME_PLAY,
    GAME_PAUSE,
    GAME_FAIL,
    GAME_COMPLETE,
    MENU_SUMMARY,
    VIP
}
