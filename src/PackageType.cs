/// <summary>
/// Six shapes: plain ones zero to two, then their Special counterparts three to five in the same
/// order.
/// </summary>
public enum PackageType
{
    Cube,
    RectangleHorizontal,
    RectangleVertical,
    SpecialCube,
    SpecialRectangleHorizontal,
    SpecialRectangleVertical
}
