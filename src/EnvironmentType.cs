/// <summary>
/// Serializable environment list, CITY explicitly zero through JUNGLE at four.
/// </summary>
[System.Serializable]
public enum EnvironmentType
{
    CITY = 0,
    COUNTRYSIDE,
    MOUNTAINS,
    DESERT,
    JUNGLE
}
