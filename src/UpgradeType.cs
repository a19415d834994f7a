/// <summary>
/// Four upgrade kinds, Engine at zero through Grip at three.
/// </summary>
public enum UpgradeType
{
    Engine,
    Handling,
    Suspension,
    Grip
}
