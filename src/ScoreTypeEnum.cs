/// <summary>
/// Score types: FRIENDS is explicitly zero and WEEKLY is one.
/// </summary>
public enum ScoreTypeEnum
{
    FRIENDS = 0,
    WEEKLY
}
