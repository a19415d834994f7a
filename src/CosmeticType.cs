/// <summary>
/// NONE is zero and so the default; the four categories follow as one to four.
/// </summary>
public enum CosmeticType
{
    NONE = 0,
    WHEELS,
    SKINS,
    TOPPERS,
    TRAILS
}
