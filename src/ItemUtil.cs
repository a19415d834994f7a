/// <summary>
/// Returns the cost paired with an item's first GOLD soft-currency entry, or 0 if none.
/// </summary>
public class ItemUtil : UnityEngine.MonoBehaviour
{
	public static int GetGoldCost(GCGameItemBase a_item)
	{
		for (int i = 0; i < a_item.SoftCurrencyType.Count; i++)
		{
			string type = a_item.SoftCurrencyType[i];
			if (type == GameConstants.GOLD)
			{
				return a_item.SoftCurrencyCost[i];
			}
		}

		return 0;
	}
}
