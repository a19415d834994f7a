/// <summary>
/// Two animation kinds: INTRO explicitly zero and OUTRO one.
/// </summary>
public enum TutorialAnimationType 
{
    INTRO = 0,
    OUTRO,
}
