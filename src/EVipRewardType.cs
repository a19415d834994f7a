/// <summary>
/// Reward tiers: Free is explicitly zero, then Vip one and Depot two.
/// </summary>
public enum EVipRewardType
{
    Free = 0,
    Vip,
    Depot,
}
