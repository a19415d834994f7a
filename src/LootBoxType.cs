/// <summary>
/// Box kinds with FREE_BOX at zero and NONE last at eleven, so the default is FREE_BOX.
/// </summary>
public enum LootBoxType
{
    FREE_BOX = 0,
    LOST_BOX,
    SPECIAL_DELIVERY,
    MECHANICS_TOOLBOX,
    DECORATORS_TOOLBOX,
    PILE_BOXES,
    STACK_BOXES,
    MOUNTAIN_BOXES,
    TUTORIAL_BOX,
    TUTORIAL_BOX_2,
    GOLD_BOX,
    NONE,
}
