using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The game's items, its shop configs and the user's wallet and inventory (UserItemsData, kept in
/// its own save file). Every purchase goes through PurchaseItem: a hard-currency item (one with an
/// IAP product) is bought from the store and given only when the store answers that it was paid;
/// any other item is paid with its soft-currency costs, all or nothing. A bought item also gives
/// each item it bundles.
/// </summary>
[CreateAssetMenu(menuName = "Game Items Config")]
public class GameItemsConfig : ScriptableObject, IStoreListener
{
    public enum CurrencyType
    {
        SOFT_CURRENCY,
        HARD_CURRENCY
    }

    /// <summary>
    /// Each item as JSON, read as the class its m_itemType names (e.g. "GoldConsumable").
    /// </summary>
    [SerializeField]
    private List<string> m_gameItemsJsonData = new List<string>();

    [SerializeField]
    private List<GCShopConfig> m_shopConfigs = new List<GCShopConfig>();

    [SerializeField]
    private StaticItemData m_staticItemData = new StaticItemData();

    private string m_userItemsDataFileName = "UserItemsData";

    private List<GCGameItemBase> m_gameItemsDataList;
    private Dictionary<string, GCGameItemBase> m_gameItemsLookup;
    private DataFactory<UserItemsData> m_userItemsDataFactory;
    private Dictionary<Type, Action<GCNonConsumableGameItem>> m_onNewItemOwnedCallbacks = new Dictionary<Type, Action<GCNonConsumableGameItem>>();

    private IStoreController m_storeController;
    private string m_pendingIAPProductID;
    private Action<bool> m_onIAPPurchaseAnswered;

    public event Action<GCGameItemBase, int, string, Origin> OnIAPGameItemRequested;
    public event Action<GCGameItemBase, int, string, Origin> OnIAPGameItemPurchased;
    public event Action<GCConsumableGameItem, int, GCGameItemBase> OnConsumableGameItemActioned;
    public event Action<GCGameItemBase, int> OnConsumableGameItemSpent;
    public event Action OnIAPProductDataReceived;

    /// <summary>
    /// Raised by the screens: when every cosmetic a box could give is already owned, and when coins
    /// were bought (called without a null check, so it starts empty).
    /// </summary>
    public Action OnAllCosmeticsOwned;
    public Action<GCGameItemBase, int, string, Origin> OnCoinGameItemPurchased = delegate { };

    public List<GCGameItemBase> GameItemsDataList { get { return m_gameItemsDataList; } }

    private UserItemsData UserItems { get { return m_userItemsDataFactory.Data; } }

    /// <summary>
    /// Reads the items, loads the user's items (seeded with the starting quantities on the first
    /// run) and starts the store with the items' IAP products.
    /// </summary>
    public void Init()
    {
        m_gameItemsDataList = new List<GCGameItemBase>();
        m_gameItemsLookup = new Dictionary<string, GCGameItemBase>();
        ConfigurationBuilder temp_builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (string temp_itemJson in m_gameItemsJsonData)
        {
            Type temp_itemType = Type.GetType(JsonUtility.FromJson<GCGameItemBase>(temp_itemJson).ItemType);
            GCGameItemBase temp_item = (GCGameItemBase)JsonUtility.FromJson(temp_itemJson, temp_itemType);
            m_gameItemsDataList.Add(temp_item);
            m_gameItemsLookup.Add(temp_item.ID, temp_item);

            if (!string.IsNullOrEmpty(temp_item.IAPProductID))
            {
                temp_builder.AddProduct(temp_item.IAPProductID, temp_item.IsConsumable ? ProductType.Consumable : ProductType.NonConsumable);
            }
        }

        m_userItemsDataFactory = new DataFactory<UserItemsData>(m_userItemsDataFileName);
        UserItems.Init(m_staticItemData);

        UnityPurchasing.Initialize(this, temp_builder);
    }

    #region Items

    /// <summary>
    /// Null for an unknown ID.
    /// </summary>
    public GCGameItemBase GetItemData(string a_itemID)
    {
        GCGameItemBase temp_item;
        m_gameItemsLookup.TryGetValue(a_itemID, out temp_item);
        return temp_item;
    }

    public T GetItem<T>(string a_itemID) where T : GCGameItemBase
    {
        return GetItemData(a_itemID) as T;
    }

    /// <summary>
    /// The items of a shop config, in its order.
    /// </summary>
    public List<T> GetShopItems<T>(string a_configID) where T : GCGameItemBase
    {
        return m_shopConfigs.Find(a_config => a_config.m_configID == a_configID).m_shopItemIDs.ConvertAll(a_itemID => GetItem<T>(a_itemID));
    }

    public int GetNumConsumableOwned<T>() where T : GCConsumableGameItem
    {
        return UserItems.GetItemQuantity<T>();
    }

    public bool IsItemOwned(string a_itemID)
    {
        return IsItemOwned(GetItemData(a_itemID));
    }

    /// <summary>
    /// A consumable counts as owned while the user holds any of its type.
    /// </summary>
    public bool IsItemOwned(GCGameItemBase a_item)
    {
        GCNonConsumableGameItem temp_nonConsumable = a_item as GCNonConsumableGameItem;
        return temp_nonConsumable != null ? UserItems.DoesUserOwnItem(temp_nonConsumable) : UserItems.GetItemQuantity((GCConsumableGameItem)a_item) > 0;
    }

    public bool IsItemEquiped(GCNonConsumableGameItem a_item)
    {
        return UserItems.IsItemEquiped(a_item);
    }

    /// <summary>
    /// Null when nothing of the type is equipped.
    /// </summary>
    public T GetCurrentlyEquipedItem<T>() where T : GCNonConsumableGameItem
    {
        string temp_itemID = UserItems.GetCurrentlyEquipedItemID<T>();
        return temp_itemID == null ? null : GetItem<T>(temp_itemID);
    }

    public void MarkItemAsEquiped(GCNonConsumableGameItem a_item, bool a_autoSaveDataToFile)
    {
        UserItems.MarkItemAsEquiped(a_item);
        if (a_autoSaveDataToFile)
        {
            Save();
        }
    }

    public void UnMarkItemAsEquiped(GCNonConsumableGameItem a_item, bool a_autoSaveDataToFile)
    {
        UserItems.UnMarkItemAsEquiped(a_item);
        if (a_autoSaveDataToFile)
        {
            Save();
        }
    }

    /// <summary>
    /// The callback hears each item of type T the user comes to own.
    /// </summary>
    public void RegisterOnNewItemOwnedCallback<T>(Action<GCNonConsumableGameItem> a_callback) where T : GCNonConsumableGameItem
    {
        Action<GCNonConsumableGameItem> temp_callbacks;
        m_onNewItemOwnedCallbacks.TryGetValue(typeof(T), out temp_callbacks);
        m_onNewItemOwnedCallbacks[typeof(T)] = temp_callbacks + a_callback;
    }

    public void Save()
    {
        m_userItemsDataFactory.Save(true);
    }

    #endregion

    #region Purchases

    public void PurchaseItem(string a_itemID, Action<bool> a_callback = null, int a_quantity = 1, bool autoSaveDataToFile = true, bool incrementItem = true, bool hideUIFailurePopup = false, Origin origin = Origin.NONE)
    {
        PurchaseItem(GetItemData(a_itemID), a_callback, a_quantity, autoSaveDataToFile, incrementItem, hideUIFailurePopup, origin);
    }

    /// <summary>
    /// Buys a_quantity of the item. incrementItem false gives only what the item bundles. When the
    /// soft currency does not cover the cost nothing changes, the callback hears false and, unless
    /// hideUIFailurePopup, the player is told how many gems are missing.
    /// </summary>
    public void PurchaseItem(GCGameItemBase a_item, Action<bool> a_callback = null, int a_quantity = 1, bool autoSaveDataToFile = true, bool incrementItem = true, bool hideUIFailurePopup = false, Origin origin = Origin.NONE)
    {
        if (a_item.CurrencyType == CurrencyType.HARD_CURRENCY || !string.IsNullOrEmpty(a_item.IAPProductID))
        {
            PurchaseIAPItem(a_item, a_callback, a_quantity, autoSaveDataToFile, incrementItem, origin);
            return;
        }

        if (!UserItems.TryToPurchaseItemWithSoftCurrency(a_item, a_quantity))
        {
            if (!hideUIFailurePopup)
            {
                ServiceLocator.GetService<MessageService>().Send("PLAYER_HAS_INSUFFICIENT_GEMS", UserItems.GetGemDifference(a_item, a_quantity));
            }
            if (a_callback != null)
            {
                a_callback(false);
            }
            return;
        }

        GiveItem(a_item, a_quantity, incrementItem, null);
        if (a_item.SoftCurrencyType.Count > 0 && OnConsumableGameItemSpent != null)
        {
            OnConsumableGameItemSpent(a_item, a_quantity);
        }
        if (autoSaveDataToFile)
        {
            Save();
        }
        if (a_callback != null)
        {
            a_callback(true);
        }
    }

    public void PurchaseConsumableItem(GCConsumableGameItem a_item, Action<bool> a_callback = null, int a_quantity = 1, bool autoSaveDataToFile = true, bool hideUIFailurePopup = false)
    {
        PurchaseItem(a_item, a_callback, a_quantity, autoSaveDataToFile, true, hideUIFailurePopup);
    }

    public void PurchaseNonConsumableItem(GCNonConsumableGameItem a_item, Action<bool> a_callback = null, bool autoSaveDataToFile = true, bool incrementItem = true, bool hideUIFailurePopup = false)
    {
        PurchaseItem(a_item, a_callback, 1, autoSaveDataToFile, incrementItem, hideUIFailurePopup);
    }

    /// <summary>
    /// All or nothing: false, and nothing spent, when the user holds fewer than a_amount.
    /// </summary>
    public bool SpendAmountOfItem<T>(int a_amount, bool a_autoSaveDataToFile = true) where T : GCConsumableGameItem
    {
        if (!UserItems.SpendNumberOfItem<T>(a_amount))
        {
            return false;
        }

        if (OnConsumableGameItemSpent != null)
        {
            OnConsumableGameItemSpent(m_gameItemsDataList.Find(a_item => a_item is T), a_amount);
        }
        if (a_autoSaveDataToFile)
        {
            Save();
        }
        return true;
    }

    /// <summary>
    /// Adds the item (unless a_incrementItem is false), then each item it bundles; a_origin is the
    /// bundle an item came in.
    /// </summary>
    private void GiveItem(GCGameItemBase a_item, int a_quantity, bool a_incrementItem, GCGameItemBase a_origin)
    {
        GCConsumableGameItem temp_consumable = a_item as GCConsumableGameItem;
        if (a_incrementItem && temp_consumable != null)
        {
            UserItems.AddConsumableItemAsCurrency(temp_consumable, a_quantity);
            if (OnConsumableGameItemActioned != null)
            {
                OnConsumableGameItemActioned(temp_consumable, a_quantity, a_origin);
            }
        }
        else if (a_incrementItem && UserItems.MarkItemAsOwned((GCNonConsumableGameItem)a_item))
        {
            Action<GCNonConsumableGameItem> temp_callbacks;
            if (m_onNewItemOwnedCallbacks.TryGetValue(a_item.GetType(), out temp_callbacks))
            {
                temp_callbacks((GCNonConsumableGameItem)a_item);
            }
        }

        foreach (GCGameItemBase.BundledItemData temp_bundledItem in a_item.BundledItemsData)
        {
            GiveItem(GetItemData(temp_bundledItem.m_itemID), a_quantity, true, a_item);
        }
    }

    #endregion

    #region IAP

    public bool HasIAPProductData(GCGameItemBase a_item)
    {
        return GetIAPProduct(a_item) != null;
    }

    public float GetIAPProductPrice(GCGameItemBase a_item)
    {
        Product temp_product = GetIAPProduct(a_item);
        return temp_product == null ? 0f : (float)temp_product.metadata.localizedPrice;
    }

    public string GetIAPProductPriceString(GCGameItemBase a_item)
    {
        Product temp_product = GetIAPProduct(a_item);
        return temp_product == null ? string.Empty : temp_product.metadata.localizedPriceString;
    }

    public string GetIAPProductCurrencyCode(GCGameItemBase a_item)
    {
        Product temp_product = GetIAPProduct(a_item);
        return temp_product == null ? string.Empty : temp_product.metadata.isoCurrencyCode;
    }

    /// <summary>
    /// Gives back, in one RestoredPurchaseItem, the store-bought non-consumables the store holds a
    /// receipt for and the user does not own.
    /// </summary>
    public void RestorePurchases()
    {
        List<GCGameItemBase> temp_restoredItems = m_gameItemsDataList.FindAll(a_item => !a_item.IsConsumable && a_item.CurrencyType == CurrencyType.HARD_CURRENCY
            && GetIAPProduct(a_item) != null && GetIAPProduct(a_item).hasReceipt && !IsItemOwned(a_item));

        if (temp_restoredItems.Count > 0)
        {
            GiveItem(new RestoredPurchaseItem("Restored Purchases", temp_restoredItems.ToArray()), 1, false, null);
            Save();
        }
    }

    /// <summary>
    /// Null until the store has started, or when the store has no product for the item.
    /// </summary>
    private Product GetIAPProduct(GCGameItemBase a_item)
    {
        return m_storeController == null || string.IsNullOrEmpty(a_item.IAPProductID) ? null : m_storeController.products.WithID(a_item.IAPProductID);
    }

    /// <summary>
    /// Asks the store for the item's product. Nothing is given unless the store answers that it was
    /// paid (ProcessPurchase); a failed purchase, or no product, answers the callback false.
    /// </summary>
    private void PurchaseIAPItem(GCGameItemBase a_item, Action<bool> a_callback, int a_quantity, bool a_autoSaveDataToFile, bool a_incrementItem, Origin a_origin)
    {
        Product temp_product = GetIAPProduct(a_item);
        if (temp_product == null)
        {
            if (a_callback != null)
            {
                a_callback(false);
            }
            return;
        }

        m_pendingIAPProductID = temp_product.definition.id;
        m_onIAPPurchaseAnswered = delegate (bool a_paid)
        {
            if (a_paid)
            {
                GiveItem(a_item, a_quantity, a_incrementItem, null);
                if (a_autoSaveDataToFile)
                {
                    Save();
                }
                if (OnIAPGameItemPurchased != null)
                {
                    OnIAPGameItemPurchased(a_item, a_quantity, string.Empty, a_origin);
                }
            }
            if (a_callback != null)
            {
                a_callback(a_paid);
            }
        };

        if (OnIAPGameItemRequested != null)
        {
            OnIAPGameItemRequested(a_item, a_quantity, string.Empty, a_origin);
        }
        m_storeController.InitiatePurchase(temp_product);
    }

    /// <summary>
    /// Only the answer for the product last asked for is taken.
    /// </summary>
    private void AnswerIAPPurchase(Product a_product, bool a_paid)
    {
        if (a_product == null || a_product.definition.id != m_pendingIAPProductID)
        {
            return;
        }

        Action<bool> temp_answer = m_onIAPPurchaseAnswered;
        m_pendingIAPProductID = null;
        m_onIAPPurchaseAnswered = null;
        temp_answer(a_paid);
    }

    public void OnInitialized(IStoreController a_controller, IExtensionProvider a_extensions)
    {
        m_storeController = a_controller;
        if (OnIAPProductDataReceived != null)
        {
            OnIAPProductDataReceived();
        }
    }

    public void OnInitializeFailed(InitializationFailureReason a_error)
    {
        Debug.LogWarning("GameItemsConfig - store failed to start: " + a_error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs a_args)
    {
        AnswerIAPPurchase(a_args.purchasedProduct, true);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product a_product, PurchaseFailureReason a_reason)
    {
        Debug.LogWarning("GameItemsConfig - purchase failed: " + a_reason);
        AnswerIAPPurchase(a_product, false);
    }

    #endregion
}
