/// <summary>
/// Difficulty levels with None at zero, then Easy, Medium and Hard ascending.
/// </summary>
public enum StackDifficulty
{
    None,
    Easy,
    Medium,
    Hard
}
