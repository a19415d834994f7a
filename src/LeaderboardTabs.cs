/// <summary>
/// Leaderboard tabs: WEEKLY is explicitly zero, then GLOBAL one and FRIENDS two.
/// </summary>
public enum LeaderboardTabs
{
    WEEKLY = 0,
    GLOBAL,
    FRIENDS
}
