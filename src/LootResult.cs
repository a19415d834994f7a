
/// <summary>
/// Holds one loot item together with a boolean HasAd flag.
/// </summary>
public class LootResult
{
	public GCGameItemBase Item;
	public bool HasAd;
}
