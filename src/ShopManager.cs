/*
 * Runs shop purchases and the free loot box. BuyItem records the chosen item and, by its shop
 * type, plays a rewarded ad, buys a loot box, buys coins or starts a store purchase. The result
 * comes back later through a completion callback, which reads the loot box type and item that
 * BuyItem stored. Success ends in TransactionCompleteAction, which refreshes the wallet and syncs
 * data, while failure re-enables the purchase buttons with ON_SHOP_ENABLE_PURCHASE. A lazily
 * created LootBoxTimer is ticked every frame and restarted after each watched ad, and while
 * enabled the class refreshes the shop when store product data arrives late.
 */
using System;
using System.Collections.Generic;
using PriraRen.Skeleton.Argo;
using UnityEngine;

public class ShopManager : MonoBehaviour
{
    public event Action TimeComplete;
    public event Action TransactionComplete;

    /// <summary>
    /// Reset in Awake and otherwise changed only from outside through the ShopState property.
    /// </summary>
    private ShopState m_shopState = ShopState.OFFERS;

    private Origin m_origin = Origin.NONE;

    private bool m_freeBoxSeen = false;

    [SerializeField]
    private ShopUIItemBuilder m_shopUIItemBuilder = null;

    [SerializeField]
    private ShopData m_shopData = null;

    [SerializeField]
    private LootBoxManager m_lootBoxManager = null;

    [SerializeField]
    private LootTableDataAsset m_lootTableDataAsset = null;

    [SerializeField]
    private LocalisationData m_localisationData = null;

    [SerializeField]
    private GameStateMachine m_gameStateMachine = null;

    private LootUIItemBuilder m_lootUIItemBuilder = null;

    private LootBoxTimer m_lootBoxTimer = null;

    private MessageService m_messageService = null;

    private GameConfigService m_gameConfigService = null;

    /// <summary>
    /// Set only for loot box purchases; OnLootBoxPurchaseComplete reads it to pick which box panel
    /// to open.
    /// </summary>
    private LootBoxType m_lootBoxType = LootBoxType.NONE;

    /// <summary>
    /// Holds the item from the most recent BuyItem call, which TransactionCompleteAction reads when
    /// a completion callback fires.
    /// </summary>
    private GCGameItemBase m_itemBase = null;

    public LootUIItemBuilder LootUIItemBuilder
    {
        set { m_lootUIItemBuilder = value; }
    }

    public ShopState ShopState
    {
        get { return m_shopState; }
        set { m_shopState = value; }
    }

    public Origin Origin
    {
        get { return m_origin; }
        set { m_origin = value; }
    }

    public bool FreeBoxSeen
    {
        get { return m_freeBoxSeen; }
        set { m_freeBoxSeen = value; }
    }

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();

        m_shopState = ShopState.OFFERS;
        m_origin = Origin.NONE;

        // Subscribed in Awake and removed only at destroy, so the flag is set even while
        // this object is disabled.
        m_messageService.Subscribe("PRESSED_FREE_BOX_BUTTON", FreeBoxPressedFromDeliverySuccess);
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe("PRESSED_FREE_BOX_BUTTON", FreeBoxPressedFromDeliverySuccess);
    }

    private void OnEnable()
    {
        // Tied to the enabled state, so a late product-data refresh only happens while this object
        // is active.
        m_gameConfigService.GameItemConfig.OnIAPProductDataReceived += RefreshShopIfProductDataAcquiredWhileViewingShop;
    }

    private void OnDisable()
    {
        m_gameConfigService.GameItemConfig.OnIAPProductDataReceived -= RefreshShopIfProductDataAcquiredWhileViewingShop;
    }

    /// <summary>
    /// Native IAP callback unreliable so this is insurance in case the product data is acquired.
    /// Mainly an issue with iOS.
    /// </summary>
    private void RefreshShopIfProductDataAcquiredWhileViewingShop()
    {
        // Resending both shop messages rebuilds the shop with the new data and re-enables its
        // buttons; outside the shop menu nothing is sent.
        if(m_gameStateMachine.CurrentState == GameState.MENU_SHOP)
        {
            m_messageService.Send("ON_SHOP_PRESSED");
            m_messageService.Send("ON_SHOP_ENABLE_PURCHASE");
        }
    }

    public List<ShopUIDataItem> GetOfferItems(LocalisationData a_localisationData)
    {
        return m_shopUIItemBuilder.GetOfferItems(m_shopData, m_gameConfigService, a_localisationData);
    }

    public List<ShopUIDataItem> GetNonConsumableItems(LocalisationData a_localisationData)
    {
        return m_shopUIItemBuilder.GetNonConsumableItems(m_shopData, m_gameConfigService, a_localisationData);
    }

    public List<ShopUIDataItem> GetGemItems(LocalisationData a_localisationData)
    {
        return m_shopUIItemBuilder.GetGemItems(m_shopData, a_localisationData);
    }

    public List<ShopUIDataItem> GetCoinItems(LocalisationData a_localisationData)
    {
        return m_shopUIItemBuilder.GetCoinItems(m_shopData, a_localisationData);
    }

    public List<ShopUIDataItem> GetLootItems(LocalisationData a_localisationData, LootTableDataAsset a_lootTableDataAsset)
    {
        return m_shopUIItemBuilder.GetLootItems(m_shopData, a_localisationData, a_lootTableDataAsset);
    }

    public LootBoxTimer GetLootBoxTimer(GameBalanceService a_gameBalanceService, GamePlayerService a_gamePlayerService)
    {
        // Created once. Later calls return the same timer and ignore their arguments, so the
        // unlock minutes come from the balance data at the first call only.
        if(m_lootBoxTimer == null)
        {
            m_lootBoxTimer = new LootBoxTimer(a_gameBalanceService.Data.ShopLootboxUnlockTimeMinutes, a_gamePlayerService);
        }

        return m_lootBoxTimer;
    }

    public void BuyItem(ShopUIDataItem a_shopUIDataItem, Origin a_origin)
    {
        // Stored before branching, so every completion path, the ad path included, can see which
        // item was bought.
        SetItemBase(a_shopUIDataItem.GCGameItem);

        if(a_shopUIDataItem.ShopItemType == ShopItemType.BOXES_FREE)
        {
            ShowAd();
        }
        else if(a_shopUIDataItem.ShopItemType == ShopItemType.BOXES_LOOT)
        {
            SetLootboxType(a_shopUIDataItem.GCGameItem as LootBoxConsumable);

            // When every decorator toolbox item is already owned, nothing is bought: listeners are
            // told, the purchase buttons are re-enabled and the method returns.
            if(m_lootBoxType == LootBoxType.DECORATORS_TOOLBOX && m_lootBoxManager.IsEverythingOwned(LootBoxType.DECORATORS_TOOLBOX, m_lootTableDataAsset))
            {
                if(m_gameConfigService.GameItemConfig.OnAllCosmeticsOwned != null)
                {
                    m_gameConfigService.GameItemConfig.OnAllCosmeticsOwned();
                }

                m_messageService.Send("ON_SHOP_ENABLE_PURCHASE");

                return;
            }

            if(a_shopUIDataItem.GCGameItem.CurrencyType == GameItemsConfig.CurrencyType.HARD_CURRENCY)
            {
                // Store purchases report through this event rather than a callback, which is why
                // null is passed below. The handler removes itself on its first call, so one
                // subscription opens one box.
                m_gameConfigService.GameItemConfig.OnIAPGameItemPurchased += OnIAPPurchaseCompleteHandler;

                m_gameConfigService.GameItemConfig.PurchaseItem(a_shopUIDataItem.GCGameItem, null, autoSaveDataToFile: true, origin: Origin.NONE);
            }
            else
            {
                // Soft-currency boxes finish through the callback passed here instead.
                m_gameConfigService.GameItemConfig.PurchaseItem(a_shopUIDataItem.GCGameItem, OnLootBoxPurchaseComplete, autoSaveDataToFile: true, origin: Origin.NONE);
            }
        }
        else if(a_shopUIDataItem.ShopItemType == ShopItemType.IAP_COINS)
        {
            m_gameConfigService.GameItemConfig.PurchaseItem(a_shopUIDataItem.GCGameItem, OnShopPurchaseComplete, autoSaveDataToFile: true, origin: Origin.NONE);
        }
        else
        {
            // Every other item type is bought only when store product data is present; otherwise
            // the player gets NO_ITEM_PRODUCT_DATA with the origin.
            bool hasProductData = m_gameConfigService.GameItemConfig.HasIAPProductData(a_shopUIDataItem.GCGameItem);

            if(hasProductData)
            {
                // The origin picks the callback: shop purchases refresh the shop, and any other
                // origin goes to the pop-up handler, which may re-enter the VIP state.
                if(a_origin == Origin.SHOP)
                {
                    m_gameConfigService.GameItemConfig.PurchaseItem(a_shopUIDataItem.GCGameItem, OnShopPurchaseComplete, autoSaveDataToFile: true, origin: a_origin);
                }
                else
                {
                    m_gameConfigService.GameItemConfig.PurchaseItem(a_shopUIDataItem.GCGameItem, OnPopUpPurchaseComplete, autoSaveDataToFile: true, origin: a_origin);
                }
            }
            else
            {
                if(a_origin == Origin.SHOP)
                {
                    // Rebuilds the shop and re-enables its buttons before the no-data message is
                    // sent.
                    m_messageService.Send("ON_SHOP_PRESSED");
                    m_messageService.Send("ON_SHOP_ENABLE_PURCHASE");
                }

                m_messageService.Send("NO_ITEM_PRODUCT_DATA", a_origin);
            }
        }
    }
    /// <summary>
    /// Track time of purchase via native callback then display loot box when its confirmed by native api
    /// </summary>
    private void OnIAPPurchaseCompleteHandler(GCGameItemBase a_gameItem, int a_amount, string a_receiptValidationState, Origin a_origin)
    {
        // Removed first, so this handler runs at most once per subscription made in BuyItem.
        m_gameConfigService.GameItemConfig.OnIAPGameItemPurchased -= OnIAPPurchaseCompleteHandler;

        // The store event carries no failure flag, so it is treated as a success.
        OnLootBoxPurchaseComplete(true);

        ArgoManager.TrySyncDataWithArgo();
    }

    private void OnLootBoxPurchaseComplete(bool a_success)
    {
        if(a_success)
        {
            ShowLootBoxPanel(m_lootBoxType);
            TransactionCompleteAction();
        }
        else
        {
            // A failed purchase opens no box and only re-enables the buttons.
            m_messageService.Send("ON_SHOP_ENABLE_PURCHASE");
        }
    }

    private void OnShopPurchaseComplete(bool a_success)
    {
        if(a_success)
        {
            m_messageService.Send("ON_SHOP_PRESSED");
            TransactionCompleteAction();
        }
        else
        {
            m_messageService.Send("ON_SHOP_ENABLE_PURCHASE");
        }
    }

    private void OnPopUpPurchaseComplete(bool a_success)
    {
        if(a_success)
        {
            TransactionCompleteAction();

            // VIP_STATE is resent with a VIP origin only when the game is in the VIP state at the
            // moment the purchase succeeds.
            if(m_gameStateMachine.CurrentState == GameState.VIP)
            {
                m_messageService.Send("VIP_STATE", Origin.VIP);
            }
        }
        else
        {
            m_messageService.Send("ON_SHOP_ENABLE_PURCHASE");
        }
    }

    private void SetLootboxType(LootBoxConsumable a_lootBoxConsumable)
    {
        m_lootBoxType = a_lootBoxConsumable.Type;
    }

    private void SetItemBase(GCGameItemBase a_itemBase)
    {
        m_itemBase = a_itemBase;
    }

    private void Update()
    {
        // Nothing ticks until GetLootBoxTimer has created the timer.
        if(m_lootBoxTimer == null)
        {
            return;
        }

        m_lootBoxTimer.Update();
    }

    private void FreeBoxPressedFromDeliverySuccess(params object[] a_data)
    {
        // The payload is ignored; this handler only ever sets the flag to true.
        m_freeBoxSeen = true;
    }

    private void ShowAd()
    {
        // Drops audio
        SetAudioActive(false);

        // A load failure and a failure to finish both go to OnAdFail, which restores audio and the
        // buttons; only a finished ad grants the free box.
        var request = new IxvoVia.Adverts.AdvertRequests.BeanRewardedAdvertRequest(
            IxvoVia.Adverts.AdvertZones.SHOP_LOOT,
            m_localisationData.AdvertLoading,
            m_localisationData.NoAdvertSorry,
            m_localisationData.AdvertNotAvailable,
            a_onAdLoadFailure: OnAdFail,
            a_onAdCompleted: OnLootboxAdComplete,
            a_onAdFailedToComplete: OnAdFail
        );

        IxvoVia.Adverts.AdvertManager.Instance.RequestAdvert(request);

        AnalyticsHelper.Instance.LogRewardedAdTapped(IxvoVia.Adverts.AdvertZones.SHOP_LOOT);
    }

    private void OnAdFail()
    {
        SetAudioActive(true);

        m_messageService.Send("ON_SHOP_ENABLE_PURCHASE");
    }

    private void OnLootboxAdComplete()
    {
        ShowLootBoxPanel(LootBoxType.FREE_BOX);
        // Uses the timer made by GetLootBoxTimer, so that method must have run before an ad can
        // finish here.
        m_lootBoxTimer.StartTimer();

        SetAudioActive(true);

        AnalyticsHelper.Instance.LogRewardedAdComplete(IxvoVia.Adverts.AdvertZones.SHOP_LOOT);
    }

    private void ShowLootBoxPanel(LootBoxType a_type)
    {
        m_messageService.Send("ON_OPEN_LOOT_BOX_PRESSED", a_type, Origin.SHOP);
    }

    private void TransactionCompleteAction()
    {
        // Gold items also go through the coin purchase hook, with an amount of 1 and no origin.
        if(m_itemBase is GoldConsumable)
        {
            m_gameConfigService.GameItemConfig.OnCoinGameItemPurchased(m_itemBase, 1, string.Empty, Origin.NONE);
        }

        m_messageService.Send("UPDATE_WALLET");

        ArgoManager.TrySyncDataWithArgo();
    }

    private void SetAudioActive(bool a_isAudioActive)
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", a_isAudioActive);
    }
}
