/// <summary>
/// Track categories with None at zero, so an unset value is None.
/// </summary>
public enum ETrackType
{
    None,
    Music,
    Ambience
}
