/// <summary>
/// Eight tutorial steps, numbered zero (STORY_RUN) to seven (BOOSTER_MACHINE).
/// </summary>
public enum TutorialStep
{
    STORY_RUN = 0,
    ORDER_BOARD_TIP_POPUP,
    ORDER_DELIVERY_TIP,
    ORDER_SPECIAL_DELIVERY,
    ORDER_SPECIAL_CLEARED,
    LEVEL_UP,
    SECOND_SPECIAL_DELIVERY,
    BOOSTER_MACHINE
}
