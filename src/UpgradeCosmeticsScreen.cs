/// <summary>
/// Two screens: COSMETICS explicitly zero and VEHICLEUPGRADE one.
/// </summary>
public enum UpgradeCosmeticsScreen
{
    COSMETICS = 0,
    VEHICLEUPGRADE
}
