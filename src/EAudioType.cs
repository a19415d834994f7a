/// <summary>
/// Audio categories with explicit values: Tracks zero, Sounds one.
/// </summary>
public enum EAudioType
{
    Tracks = 0,
    Sounds = 1
}
