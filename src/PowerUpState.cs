/// <summary>
/// Power-up states; EQUIPPED is explicitly zero, so it is the default.
/// </summary>
public enum PowerUpState
{
    EQUIPPED = 0,
    UNREADY,
    READY,
    LEVEL_UP,
    CRAFT
}
