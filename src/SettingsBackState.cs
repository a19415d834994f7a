/// <summary>
/// Three states: OFF explicitly zero, SETTINGS one, BACK two.
/// </summary>
public enum SettingsBackState
{
    OFF = 0,
    SETTINGS,
    BACK
}
