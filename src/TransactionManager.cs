/*
 * Grants and spends game currency and items, and turns item-config events into wallet refreshes,
 * sound and analytics. The give methods fetch an item by its config ID, add the amount, then
 * refresh the wallet or raise one of the token events for listeners. While enabled the class
 * listens to the item config: store requests and verified purchases are logged with their price
 * and currency, consumable changes send UPDATE_WALLET, and spending also plays a purchase sound.
 * On start it grants the first-time bundle if it is not yet owned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TransactionManager : MonoBehaviour
{
    private GameConfigService m_gameConfigService = null;
    private GameBalanceService m_gameBalanceService = null;

    private GCNonConsumableGameItem m_areaItem = null;
    private MessageService m_messageService = null;

    /// <summary>
    /// Each is raised after tokens are added by a give method; nothing in this class raises them
    /// when tokens are spent.
    /// </summary>
    public event Action EngineTokenTransaction;
    public event Action GripTokenTransaction;
    public event Action SuspensionTokenTransaction;
    public event Action HandlingTokenTransaction;

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
        m_messageService = ServiceLocator.GetService<MessageService>();
    }

    private void Start()
    {
        // Start runs after this object's Awake, so the config service is already fetched.
        PurchaseTempLootItems();
    }

    private void OnEnable()
    {
        // These subscriptions mirror OnDisable, so the handlers run only while enabled and are not
        // doubled when the object is enabled again.
        m_gameConfigService.GameItemConfig.OnIAPGameItemRequested += OnIAPItemRequested;
        m_gameConfigService.GameItemConfig.OnIAPGameItemPurchased += OnIAPItemPurchased;

        m_gameConfigService.GameItemConfig.OnConsumableGameItemActioned += OnConsumableActioned;
        m_gameConfigService.GameItemConfig.OnConsumableGameItemSpent += OnConsumableSpent;
    }

    private void OnDisable()
    {
        m_gameConfigService.GameItemConfig.OnIAPGameItemRequested -= OnIAPItemRequested;
        m_gameConfigService.GameItemConfig.OnIAPGameItemPurchased -= OnIAPItemPurchased;

        m_gameConfigService.GameItemConfig.OnConsumableGameItemActioned -= OnConsumableActioned;
        m_gameConfigService.GameItemConfig.OnConsumableGameItemSpent -= OnConsumableSpent;
    }

    public void PurchaseTempLootItems()
    {
        GCGameItemReference item = m_gameConfigService.GameConfig.FirstTimeGameItemBundle;

        bool isItemOwned = m_gameConfigService.GameItemConfig.IsItemOwned(item.m_itemID);

        if(!isItemOwned)
        {
            // Ownership is checked first, so the bundle is granted only while it is not owned.
            m_gameConfigService.GameItemConfig.PurchaseItem(item.m_itemID, origin: Origin.NONE);
        }
    }

    /// <summary>
    /// Give coins without referencing shop item but by value
    /// </summary>
    public void PurchaseGoldItem(int a_value)
    {
        GCGameItemReference item = m_gameConfigService.GameConfig.Gold;

        // Looks up the gold item's data by ID rather than a shop entry, so any amount can be
        // given; unlike GiveGold it does not send UPDATE_WALLET itself.
        GCConsumableGameItem consumableItem = m_gameConfigService.GameItemConfig.GetItemData(item.m_itemID) as GCConsumableGameItem;

        m_gameConfigService.GameItemConfig.PurchaseConsumableItem(consumableItem, null, a_value, true, false);
    }
    
    public void GiveGold(int a_amount)
    {
        string goldItemID = m_gameConfigService.GameConfig.Gold.m_itemID;

        GoldConsumable gold = m_gameConfigService.GameItemConfig.GetItem<GoldConsumable>(goldItemID);

        m_gameConfigService.GameItemConfig.PurchaseConsumableItem(gold, null, a_amount, true, false);

        UpdateWallet();
    }

    public void GiveGems(int a_amount)
    {
        string gemItemID = m_gameConfigService.GameConfig.Gem.m_itemID;

        GemConsumable gems = m_gameConfigService.GameItemConfig.GetItem<GemConsumable>(gemItemID);

        m_gameConfigService.GameItemConfig.PurchaseConsumableItem(gems, null, a_amount, true, false);

        UpdateWallet();
    }

    public void GiveEngineUpgradeToken(int a_amount)
    {
        string tokenEngineItemID = m_gameConfigService.GameConfig.TokenEngine.m_itemID;

        TokenEngineConsumable token = m_gameConfigService.GameItemConfig.GetItem<TokenEngineConsumable>(tokenEngineItemID);

        m_gameConfigService.GameItemConfig.PurchaseConsumableItem(token, null, a_amount, true, false);

        OnEngineTokenTransaction();
    }

    public void GiveGripUpgradeToken(int a_amount)
    {
        string tokenGripItemID = m_gameConfigService.GameConfig.TokenGrip.m_itemID;

        TokenGripConsumable token = m_gameConfigService.GameItemConfig.GetItem<TokenGripConsumable>(tokenGripItemID);

        m_gameConfigService.GameItemConfig.PurchaseConsumableItem(token, null, a_amount, true, false);

        OnGripTokenTransaction();
    }

    public void GiveSuspensionUpgradeToken(int a_amount)
    {
        string tokenSuspensionItemID = m_gameConfigService.GameConfig.TokenSuspension.m_itemID;

        TokenSuspensionConsumable token = m_gameConfigService.GameItemConfig.GetItem<TokenSuspensionConsumable>(tokenSuspensionItemID);

        m_gameConfigService.GameItemConfig.PurchaseConsumableItem(token, null, a_amount, true, false);

        OnSuspensionTokenTransaction();
    }

    public void GiveHandlingUpgradeToken(int a_amount)
    {
        string tokenHandlingItemID = m_gameConfigService.GameConfig.TokenHandling.m_itemID;

        TokenHandlingConsumable token = m_gameConfigService.GameItemConfig.GetItem<TokenHandlingConsumable>(tokenHandlingItemID);

        m_gameConfigService.GameItemConfig.PurchaseConsumableItem(token, null, a_amount, true, false);

        OnHandlingTokenTransaction();
    }

    public void GiveBoosterToken(int a_amount)
    {
        string boosterItemID = m_gameConfigService.GameConfig.BoosterTokenConsumable.m_itemID;

        BoosterTokenConsumable booster = m_gameConfigService.GameItemConfig.GetItem<BoosterTokenConsumable>(boosterItemID);

        m_gameConfigService.GameItemConfig.PurchaseConsumableItem(booster, null, a_amount, true, false);

        OnHandlingTokenTransaction();
    }

    public void PurchaseAllCosmetics(CosmeticType a_cosmeticTypeFilter, Rarity a_rarityFilter)
    {
        List<GCNonConsumableGameItem> cosmeticItems = new List<GCNonConsumableGameItem>();

        // A NONE filter accepts every value; with CosmeticType.NONE and Rarity.NONE every included
        // cosmetic is bought.
        foreach(GCGameItemBase item in m_gameConfigService.GameItemConfig.GameItemsDataList)
        {
            ICosmeticItem cosmeticItem = item as ICosmeticItem;

            if(cosmeticItem != null && item.IsIncludedInGame)
            {
                if(a_cosmeticTypeFilter == CosmeticType.NONE || cosmeticItem.CosmeticType == a_cosmeticTypeFilter)
                {
                    // The rarity cast is reached only when a rarity filter is set, so with
                    // Rarity.NONE a cosmetic need not carry a rarity.
                    if(a_rarityFilter == Rarity.NONE || (cosmeticItem as IRarityItem).Rarity == a_rarityFilter)
                    {
                        cosmeticItems.Add(item as GCNonConsumableGameItem);
                    }
                }
            }
        }

        foreach(GCNonConsumableGameItem item in cosmeticItems)
        {
            // Saving per item is turned off and a single Save follows the loop, so the data file
            // is written once.
            m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem(item, autoSaveDataToFile: false);
        }

        m_gameConfigService.GameItemConfig.Save();
    }

    public bool SpendAmountOfItem<T>(int a_amount, Origin a_origin = Origin.NONE, bool a_autoSaveDataToFile = true) where T : GCConsumableGameItem
    {
        // The spend is logged only when it succeeds, keyed by the full type name of T, and the
        // result is returned to the caller.
        if (m_gameConfigService.GameItemConfig.SpendAmountOfItem<T>(a_amount, a_autoSaveDataToFile))
        {
            UserPropertyEventHelper.Instance.OnConsumableGameItemSpent(typeof(T).ToString(), a_amount, a_origin);

            return true;
        }

        return false;
    }

    #region GCGameItem Callbacks

    private void OnIAPItemRequested(GCGameItemBase a_itemActioned, int a_quantity, string a_receiptValidationState, Origin a_origin)
    {
        float price = m_gameConfigService.GameItemConfig.GetIAPProductPrice(a_itemActioned);
        string currencyCode = m_gameConfigService.GameItemConfig.GetIAPProductCurrencyCode(a_itemActioned);

        // Logs the start of a store purchase with both the formatted and the numeric price and the
        // currency code.
        AnalyticsHelper.Instance.LogIAPStart(a_itemActioned, m_gameConfigService.GameItemConfig.GetIAPProductPriceString(a_itemActioned), a_origin, price, currencyCode);
    }

    private void OnIAPItemPurchased(GCGameItemBase a_itemActioned, int a_quantity, string a_receiptValidationState, Origin a_origin)
    {
        UpdateWallet();

        string formattedPrice = m_gameConfigService.GameItemConfig.GetIAPProductPriceString(a_itemActioned);
        float price = m_gameConfigService.GameItemConfig.GetIAPProductPrice(a_itemActioned);
        string currencyCode = m_gameConfigService.GameItemConfig.GetIAPProductCurrencyCode(a_itemActioned);

        AnalyticsHelper.Instance.LogIAPVerified(a_itemActioned, formattedPrice, a_receiptValidationState, a_origin, price, currencyCode);

        // Any verified hard-currency purchase also grants the remove-ads item through its config
        // reference.
        if(a_itemActioned.CurrencyType == GameItemsConfig.CurrencyType.HARD_CURRENCY)
        {
            GCGameItemReference item = m_gameConfigService.GameConfig.RemoveAdsItem;
            m_gameConfigService.GameItemConfig.PurchaseItem(item.m_itemID, origin: Origin.NONE);
        }
    }

    #endregion

    #region Common

    private void UpdateWallet()
    {
        m_messageService.Send("UPDATE_WALLET");
    }

    #endregion

    #region Consumable Actions

    private void OnEngineTokenTransaction()
    {
        if(EngineTokenTransaction != null)
        {
            EngineTokenTransaction.Invoke();
        }
    }

    private void OnGripTokenTransaction()
    {
        if (GripTokenTransaction != null)
        {
            GripTokenTransaction.Invoke();
        }
    }

    private void OnSuspensionTokenTransaction()
    {
        if (SuspensionTokenTransaction != null)
        {
            SuspensionTokenTransaction.Invoke();
        }
    }

    private void OnHandlingTokenTransaction()
    {
        if (HandlingTokenTransaction != null)
        {
            HandlingTokenTransaction.Invoke();
        }
    }

    private void OnConsumableActioned(GCConsumableGameItem a_item, int a_amount, GCGameItemBase a_origin)
    {
        // The arguments are ignored; any consumable action just refreshes the wallet.
        UpdateWallet();
    }

    private void OnConsumableSpent(GCGameItemBase a_item, int a_amount)
    {
        UpdateWallet();

        m_messageService.Send("SFX_PLAY_PURCHASE");
    }

    #endregion
}
