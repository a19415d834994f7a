/// <summary>
/// Two interaction kinds: TRASH explicitly zero and PLAY one.
/// </summary>
public enum InteractionType{
    TRASH = 0,
    PLAY
}
