/// <summary>
/// Sound categories with None at zero, so an unset value is None.
/// </summary>
public enum ESoundType
{
    None,
    Hero,
    Secondary,
    Interface
}
