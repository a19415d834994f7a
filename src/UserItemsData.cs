/*
 * Tracks a user's consumable quantities and which non-consumable items they own and have equipped,
 * all keyed by type-name strings. The serialized lists are the stored state. Init must run before
 * any other query because it builds the two dictionaries that every lookup reads, and on its first
 * run it seeds the currency list from static item data. The lookup helpers create an empty entry
 * when a key is missing and add it to both the list and the dictionary. Because both hold the same
 * objects, every change made through a lookup also lands in the serialized list. After SetNewData,
 * Init has to be called again so the dictionaries point at the new entries.
 */
using System;
using System.Collections.Generic;

using Normeno.SDK.Argo.Models;
using UnityEngine;

[Serializable]
public class UserItemsData : BaseModel
{
	[Serializable]
	public class UserSoftCurrencyData
	{
		public string m_currencyName;
		public int m_quantity;
	}

	[Serializable]
	public class UserItemData
	{
		public string m_itemType;
		public List<string> m_ownedItems = new List<string>();
		public List<string> m_equipedItems = new List<string>();
	}

	[SerializeField]
	List<UserSoftCurrencyData> m_userCurrencyData = new List<UserSoftCurrencyData>();

	[SerializeField]
	List<UserItemData> m_userItemData = new List<UserItemData>();

	[SerializeField]
	bool m_hasRunItemInitialisation;

	/// <summary>
	/// These stay null until Init runs, so calling any getter before Init throws.
	/// </summary>
	Dictionary<string, UserSoftCurrencyData> m_userCurrencyDataLookup;
	Dictionary<string, UserItemData> m_userItemDataLookup;

	/// <summary>
	/// The lists are assigned by reference, so they are shared with the source object, and the
	/// dictionaries still index the old entries until Init runs again.
	/// </summary>
	public void SetNewData(UserItemsData a_newUserItemData)
	{
		m_userCurrencyData = a_newUserItemData.m_userCurrencyData;
		m_userItemData = a_newUserItemData.m_userItemData;
		m_hasRunItemInitialisation = a_newUserItemData.m_hasRunItemInitialisation;
	}

	public void Init(StaticItemData a_staticItemData)
	{
		// The persisted flag means seeding happens only once, so later loads keep the saved
		// quantities. Clear throws away any currency entries that are already there.
		if(m_hasRunItemInitialisation == false)
		{
			m_userCurrencyData.Clear();
			for (int gameItemBaseIndex = 0; gameItemBaseIndex < a_staticItemData.ConsumableItemDatasList.Count; gameItemBaseIndex++)
			{
				m_userCurrencyData.Add(new UserSoftCurrencyData() {m_currencyName = a_staticItemData.ConsumableItemDatasList[gameItemBaseIndex].TypeName, m_quantity = a_staticItemData.ConsumableItemDatasList[gameItemBaseIndex].StartingUserQuantity});
			}

			m_hasRunItemInitialisation = true;
		}

		m_userCurrencyDataLookup = new Dictionary<string, UserSoftCurrencyData>();
		// Dictionary.Add throws on a duplicate key, so no two entries may share a currency name or
		// item type.
		for (int gameItemBaseIndex = 0; gameItemBaseIndex < m_userCurrencyData.Count; gameItemBaseIndex++)
			m_userCurrencyDataLookup.Add(m_userCurrencyData[gameItemBaseIndex].m_currencyName, m_userCurrencyData[gameItemBaseIndex]);

		m_userItemDataLookup = new Dictionary<string, UserItemData>();
		for (int gameItemBaseIndex = 0; gameItemBaseIndex < m_userItemData.Count; gameItemBaseIndex++)
		{
			m_userItemDataLookup.Add(m_userItemData[gameItemBaseIndex].m_itemType, m_userItemData[gameItemBaseIndex]);
		}
	}

	/// <summary>
	/// If the item's type has no entry yet, the helper creates an empty one, so the answer is
	/// false.
	/// </summary>
	public bool IsItemEquiped(GCNonConsumableGameItem a_nonConsumableItem)
	{
		UserItemData userItemData = GetUserItemDataForNonConsumable(a_nonConsumableItem);
		return userItemData.m_equipedItems.Contains(a_nonConsumableItem.ID);
	}

	public bool DoesUserOwnItem(GCNonConsumableGameItem a_nonConsumableItem)
	{
		UserItemData userItemData = GetUserItemDataForNonConsumable(a_nonConsumableItem);
		return userItemData.m_ownedItems.Contains(a_nonConsumableItem.ID);
	}

	/// <summary>
	/// Returns the first equipped ID, or null when nothing is equipped. When several items are
	/// equipped, only the first is reported.
	/// </summary>
	public string GetCurrentlyEquipedItemID<T>() where T : GCNonConsumableGameItem
	{
		UserItemData userItemData = GetUserItemDataForNonConsumable<T>();
		if(userItemData.m_equipedItems.Count > 0)
		{
			return userItemData.m_equipedItems[0];
		}

		return null;
	}

	/// <summary>
	/// The type's ToString gives its full name, which must match the stored item-type keys. An
	/// unknown type gets a fresh empty entry and therefore returns 0.
	/// </summary>
	public int GetNumItemOwned(Type a_itemTye)
	{
		UserItemData userItemData = GetUserItemDataForNonConsumable(a_itemTye.ToString());
		if(userItemData != null)
		{
			return userItemData.m_ownedItems.Count;
		}

		return 0;
	}

	/// <summary>
	/// Returns the live list, so any caller that modifies it changes the saved state.
	/// </summary>
	public List<string> GetItemsOwned<T>() where T : GCNonConsumableGameItem
	{
		UserItemData userItemData = GetUserItemDataForNonConsumable<T>();
		if(userItemData != null)
		{
			return userItemData.m_ownedItems;
		}

		return null;
	}

	public bool MarkItemAsOwned(GCNonConsumableGameItem a_nonConsumableItem)
	{
		UserItemData userItemData = GetUserItemDataForNonConsumable(a_nonConsumableItem);
		if (userItemData == null || userItemData.m_ownedItems == null)
		{
			Debug.LogWarning("itemData is null or itemData.m_ownedItems is null");
			return false;
		}

		if (userItemData.m_ownedItems.Contains(a_nonConsumableItem.ID))
		{
			Debug.LogWarning("MarkItemAsOwned(): Item '" + a_nonConsumableItem.ID + "' is already owned!");
			return false;
		}

		userItemData.m_ownedItems.Add(a_nonConsumableItem.ID);

		return true;
	}

	/// <summary>
	/// A single-equip item replaces the whole list. For example, if [A] is equipped and B is
	/// equipped next, the list becomes [B]. A multi-equip item is appended instead.
	/// </summary>
	public bool MarkItemAsEquiped(GCNonConsumableGameItem a_nonConsumableItem)
	{
		UserItemData userItemData = GetUserItemDataForNonConsumable(a_nonConsumableItem);
		if (!userItemData.m_ownedItems.Contains(a_nonConsumableItem.ID))
		{
			Debug.LogWarning("MarkItemAsEquiped(): Item '" + a_nonConsumableItem.ID + "' is not owned by the user! Can't equip it.");
			return false;
		}

		if(a_nonConsumableItem.CanEquipMultipleAtOnce == true)
		{
			userItemData.m_equipedItems.Add(a_nonConsumableItem.ID);
		}
		else
		{
			userItemData.m_equipedItems = new List<string>() {a_nonConsumableItem.ID};
		}
		return true;
	}

	/// <summary>
	/// Removing ownership also unequips the item, so an equipped ID always belongs to an owned
	/// item.
	/// </summary>
	public void UnmarkItemAsOwned(GCNonConsumableGameItem a_nonConsumableItem)
	{
		UserItemData userItemData = GetUserItemDataForNonConsumable(a_nonConsumableItem);
		if (!userItemData.m_ownedItems.Contains(a_nonConsumableItem.ID))
		{
			Debug.LogWarning("UnmarkItemAsOwned(): Item '" + a_nonConsumableItem.ID + "' isn't owned anyway!");
			return;
		}

		userItemData.m_ownedItems.Remove(a_nonConsumableItem.ID);

		if(userItemData.m_equipedItems.Contains(a_nonConsumableItem.ID))
			userItemData.m_equipedItems.Remove(a_nonConsumableItem.ID);
	}

	/// <summary>
	/// This checks ownership, not equipped state. If the ID isn't in the list, List.Remove does
	/// nothing.
	/// </summary>
	public void UnMarkItemAsEquiped(GCNonConsumableGameItem a_nonConsumableItem)
	{
		UserItemData userItemData = GetUserItemDataForNonConsumable(a_nonConsumableItem);
		if (!userItemData.m_ownedItems.Contains(a_nonConsumableItem.ID))
		{
			Debug.LogWarning("UnmarkItemAsEquiped(): Item '" + a_nonConsumableItem.ID + "' isn't equiped anyway!");
			return;
		}

		userItemData.m_equipedItems.Remove(a_nonConsumableItem.ID);
	}

	/// <summary>
	/// The balance grows by Value times quantity. For example, Value 5 and quantity 3 add 15.
	/// ItemType must resolve through Type.GetType, or the lookup receives a null type.
	/// </summary>
	public void AddConsumableItemAsCurrency(GCConsumableGameItem a_item, int a_quantity = 1)
	{
		UserSoftCurrencyData softCurrencyData = GetUserCurrencyDataForConsumable(a_item);
		softCurrencyData.m_quantity += a_item.Value * a_quantity;
	}

	public int GetItemQuantity<T>() where T : GCConsumableGameItem
	{
		UserSoftCurrencyData softCurrencyData = GetUserCurrencyDataForConsumable<T>();
		return softCurrencyData.m_quantity;
	}

	public int GetItemQuantity(Type a_itemType)
	{
		// IsSubclassOf is false for GCConsumableGameItem itself, so the base type also returns 0.
		if(a_itemType.IsSubclassOf(typeof(GCConsumableGameItem)) == false)
		{
			Debug.LogWarning("GetItemQuantity() called on NonComsumable item type!");
			return 0;
		}

		UserSoftCurrencyData softCurrencyData = GetUserCurrencyDataForConsumable(a_itemType);
		return softCurrencyData.m_quantity;
	}

	public int GetItemQuantity(GCConsumableGameItem a_item)
	{
		UserSoftCurrencyData softCurrencyData = GetUserCurrencyDataForConsumable(a_item);
		return softCurrencyData.m_quantity;
	}

	/// <summary>
	/// Nothing is spent unless the whole amount is covered. For example, a balance of 10 with a
	/// spend of 12 returns false and leaves the balance at 10.
	/// </summary>
	public bool SpendNumberOfItem<T>(int a_amountToSpend) where T : GCConsumableGameItem
	{
		UserSoftCurrencyData softCurrencyData = GetUserCurrencyDataForConsumable<T>();

		if (softCurrencyData.m_quantity >= a_amountToSpend)
		{
			softCurrencyData.m_quantity -= a_amountToSpend;
			return true;
		}

		return false;
	}

	UserItemData GetUserItemDataForNonConsumable(GCNonConsumableGameItem a_nonConsumableItem)
	{
		return GetUserItemDataForNonConsumable(a_nonConsumableItem.ItemType);
	}

	UserItemData GetUserItemDataForNonConsumable<T>() where T : GCNonConsumableGameItem
	{
		return GetUserItemDataForNonConsumable(typeof(T).ToString());
	}

	/// <summary>
	/// If the key is missing, a new entry is created and added to both the list and the lookup so
	/// the two stay in step.
	/// </summary>
	UserItemData GetUserItemDataForNonConsumable(string a_itemType)
	{
		UserItemData userItemData;
		if (m_userItemDataLookup.ContainsKey(a_itemType))
		{
			userItemData = m_userItemDataLookup[a_itemType];
		}
		else
		{
			userItemData = new UserItemData() { m_itemType = a_itemType };
			m_userItemData.Add(userItemData);
			m_userItemDataLookup.Add(a_itemType, userItemData);
		}

		return userItemData;
	}

	UserSoftCurrencyData GetUserCurrencyDataForConsumable(GCConsumableGameItem a_consumableItem)
	{
		return GetUserCurrencyDataForConsumable(Type.GetType(a_consumableItem.ItemType));
	}

	UserSoftCurrencyData GetUserCurrencyDataForConsumable<T>() where T : GCConsumableGameItem
	{
		return GetUserCurrencyDataForConsumable(typeof(T));
	}

	/// <summary>
	/// The key is the type's ToString, which is its namespace-qualified name. A missing currency is
	/// created with a quantity of 0.
	/// </summary>
	UserSoftCurrencyData GetUserCurrencyDataForConsumable(Type a_itemType)
	{
		UserSoftCurrencyData userSoftCurrencyData;
		string currencyType = a_itemType.ToString();
		if (m_userCurrencyDataLookup.ContainsKey(currencyType))
		{
			userSoftCurrencyData = m_userCurrencyDataLookup[currencyType];
		}
		else
		{
			userSoftCurrencyData = new UserSoftCurrencyData() { m_currencyName = currencyType, m_quantity = 0 };
			m_userCurrencyData.Add(userSoftCurrencyData);
			m_userCurrencyDataLookup.Add(currencyType, userSoftCurrencyData);
		}

		return userSoftCurrencyData;
	}

    public bool TryToPurchaseItemWithSoftCurrency(GCGameItemBase a_item, int a_quantity = 1)
    {
	    // All or nothing: every listed currency must cover its cost times a_quantity before any is
	    // taken.
	    for (int currencyIndex = 0; currencyIndex < a_item.SoftCurrencyType.Count; currencyIndex++)
	    {
		    if (GetUserCurrencyDataForConsumable(Type.GetType(a_item.SoftCurrencyType[currencyIndex])).m_quantity < a_item.SoftCurrencyCost[currencyIndex] * a_quantity)
		    {
			    return false;
		    }
	    }

	    for (int currencyIndex = 0; currencyIndex < a_item.SoftCurrencyType.Count; currencyIndex++)
	    {
		    GetUserCurrencyDataForConsumable(Type.GetType(a_item.SoftCurrencyType[currencyIndex])).m_quantity -= a_item.SoftCurrencyCost[currencyIndex] * a_quantity;
	    }

	    return true;
	}

    /// <summary>
    /// Unlike the purchase method, this reads the dictionary with the raw type string, so
    /// currencies that have no entry are skipped rather than created. It returns the shortfall of
    /// the first currency that falls short, or 0 when every listed currency is covered. For
    /// example, a balance of 30 against a cost of 50 with a_quantity 2 returns |30 - 100| = 70.
    /// </summary>
    public int GetGemDifference(GCGameItemBase a_item, int a_quantity = 1)
    {
	    for (int currencyIndex = 0; currencyIndex < a_item.SoftCurrencyType.Count; currencyIndex++)
	    {
		    if (m_userCurrencyDataLookup.ContainsKey(a_item.SoftCurrencyType[currencyIndex]))
		    {
			    UserSoftCurrencyData currency = m_userCurrencyDataLookup[a_item.SoftCurrencyType[currencyIndex]];
			    if (currency.m_quantity < a_item.SoftCurrencyCost[currencyIndex] * a_quantity)
			    {
				    return Mathf.Abs(currency.m_quantity - a_item.SoftCurrencyCost[currencyIndex] * a_quantity);
			    }
		    }
	    }

	    return 0;
    }
}
