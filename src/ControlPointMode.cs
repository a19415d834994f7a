/// <summary>
/// Three control point modes: Free zero, Aligned one, Mirrored two.
/// </summary>
public enum ControlPointMode
{
	Free,
	Aligned,
	Mirrored
}
