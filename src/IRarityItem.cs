/// <summary>
/// Items expose their rarity; Rarity's default zero is COMMON, not NONE.
/// </summary>
public interface IRarityItem
{
    Rarity Rarity
    {
        get;
    }
}
