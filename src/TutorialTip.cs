/// <summary>
/// Tutorial tips with NONE at zero, then three tips numbered one to three.
/// </summary>
public enum TutorialTip
{
    NONE,
    ORDER_DELIVERY,
    ORDER_SPECIAL,
    UPGRADE_LEVEL,
}
