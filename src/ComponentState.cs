/// <summary>
/// Two-state switch where OFF is explicitly zero and ON is one.
/// </summary>
public enum ComponentState
{
    OFF = 0,
    ON
}
