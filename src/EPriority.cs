/// <summary>
/// Priority levels numbered explicitly, so Low &lt; Medium &lt; High compares numerically.
/// </summary>
public enum EPriority
{
    Low = 0,
    Medium = 1,
    High = 2
}
