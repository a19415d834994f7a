/*
 * Shop screen with four tabs: offers, gems, coins and loot boxes. Populate builds pools of item
 * displays once, sized by the list counts of its first call, then fills them on every call.
 * OpenTab shows one tab, locks its button, logs analytics and raises ShopTabPressed. Buy presses
 * arrive through static events on the display classes and are forwarded through ShopBuyPressed one
 * at a time: each forwarded press turns purchasing off until SetEnablePurchase(true) or the next
 * Populate turns it back on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopPanel : MonoBehaviour
{
    [SerializeField] private GameObject m_offersTab;
    [SerializeField] private GameObject m_gemsTab;
    [SerializeField] private GameObject m_coinsTab;
    [SerializeField] private GameObject m_lootBoxTab;

    [SerializeField] private Button m_offersTabButton;
    [SerializeField] private Button m_gemsTabButton;
    [SerializeField] private Button m_coinsTabButton;
    [SerializeField] private Button m_lootBoxTabButton;

    [SerializeField] private Transform m_offerItemContainer;
    [SerializeField] private Transform m_gemsItemContainer;
    [SerializeField] private Transform m_coinsItemContainer;
    [SerializeField] private Transform m_lootItemContainer;

    [SerializeField] private GameObject m_offerDisplayPrefab;
    [SerializeField] private GameObject m_shopItemDisplayPrefab;

    /// <summary>
    /// Receives the open trigger on every OpenTab call.
    /// </summary>
    public Animator m_frame_animator;

    private readonly int m_openAnimationName = Animator.StringToHash("Frame Open");

    public event Action<ShopUIDataItem> ShopBuyPressed;
    public event Action<ShopState> ShopTabPressed;

    /// <summary>
    /// Set after the first Populate; later calls reuse the spawned displays and never grow the
    /// pools.
    /// </summary>
    private bool m_displayReady;

    /// <summary>
    /// Guards against repeated buys: cleared when a buy is forwarded, set again by Populate or
    /// SetEnablePurchase.
    /// </summary>
    private bool m_isPurchaseEnabled = true;

    private List<OfferItemDisplay> m_offerItemsList;

    /// <summary>
    /// These displays are parented under the offer container, not a container of their own.
    /// </summary>
    private List<ShopItemDisplay> m_nonConsumableItemList;
    private List<ShopItemDisplay> m_gemsItemList;
    private List<ShopItemDisplay> m_coinsItemList;
    private List<ShopItemDisplay> m_lootItemList;
    /// <summary>
    /// The last loot display whose data was BOXES_FREE; it keeps its previous value if a later
    /// Populate has no free box.
    /// </summary>
    private ShopItemDisplay m_freeLootBoxDisplayItem;
    private GCGameItemBase m_offerItemBase;

    /// <summary>
    /// Each container is moved to this local X, keeping its Y; the two-argument Vector3 constructor
    /// sets Z to 0.
    /// </summary>
    private int m_startingXPositionOfContainers = 10000;

    /// <summary>
    /// The events are static, so a buy press on any instance of these display types reaches this
    /// panel; OnDisable removes the same handlers.
    /// </summary>
    private void OnEnable()
    {
        OfferItemDisplay.BuyPressed += OnShopBuyPressed;
        ShopItemDisplay.BuyPressed += OnShopBuyPressed;
        LootBoxShopItemDisplay.BuyPressed += OnShopBuyPressed;
    }

    private void OnDisable()
    {
        OfferItemDisplay.BuyPressed -= OnShopBuyPressed;
        ShopItemDisplay.BuyPressed -= OnShopBuyPressed;
        LootBoxShopItemDisplay.BuyPressed -= OnShopBuyPressed;
    }

    public void SetEnablePurchase(bool a_state)
    {
        m_isPurchaseEnabled = a_state;
    }

    /// <summary>
    /// Only hides the displays, and does nothing if the pools were never spawned; the next Populate
    /// turns them back on for as many entries as it receives.
    /// </summary>
    public void ClearNonConsumables()
    {
        if (m_nonConsumableItemList == null)
        {
            return;
        }

        if (m_nonConsumableItemList.Count > 0)
        {
            for (int i = 0; i < m_nonConsumableItemList.Count; i++)
            {
                m_nonConsumableItemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Every list must be non-null, and after the first call no list may be longer than it was
    /// then, because displays are looked up by the input index; e.g. a first call with 3 gems
    /// spawns 3 displays, and a later call with 2 fills the first two.
    /// </summary>
    public void Populate(List<ShopUIDataItem> a_offerUIDataItems, List<ShopUIDataItem> a_nonConsumableUIDataItems,
        List<ShopUIDataItem> a_gemUIDataItems, List<ShopUIDataItem> a_coinUIDataItems,
        List<ShopUIDataItem> a_lootUIDataItems)
    {
        if (!m_displayReady)
        {
            SpawnShopDisplays(a_offerUIDataItems.Count, a_nonConsumableUIDataItems.Count, a_gemUIDataItems.Count,
                a_coinUIDataItems.Count, a_lootUIDataItems.Count);
            m_displayReady = true;
        }

        // A new population re-opens purchasing even if a buy is still pending.
        m_isPurchaseEnabled = true;

        for (int arrayIndexer = 0; arrayIndexer < a_offerUIDataItems.Count; arrayIndexer++)
        {
            var offerItem = m_offerItemsList[arrayIndexer];
            offerItem.gameObject.SetActive(true);
            offerItem.Populate(a_offerUIDataItems[arrayIndexer]);
        }

        for (int arrayIndexer = 0; arrayIndexer < a_nonConsumableUIDataItems.Count; arrayIndexer++)
        {
            var nonConsumable = m_nonConsumableItemList[arrayIndexer];
            nonConsumable.gameObject.SetActive(true);
            nonConsumable.Populate(a_nonConsumableUIDataItems[arrayIndexer]);
        }

        for (int arrayIndexer = 0; arrayIndexer < a_gemUIDataItems.Count; arrayIndexer++)
        {
            var gems = m_gemsItemList[arrayIndexer];
            gems.gameObject.SetActive(true);
            gems.Populate(a_gemUIDataItems[arrayIndexer]);
        }

        for (int arrayIndexer = 0; arrayIndexer < a_coinUIDataItems.Count; arrayIndexer++)
        {
            var coins = m_coinsItemList[arrayIndexer];
            coins.gameObject.SetActive(true);
            coins.Populate(a_coinUIDataItems[arrayIndexer]);
        }

        for (int arrayIndexer = 0; arrayIndexer < a_lootUIDataItems.Count; arrayIndexer++)
        {
            var loot = m_lootItemList[arrayIndexer];
            loot.gameObject.SetActive(true);
            loot.Populate(a_lootUIDataItems[arrayIndexer]);
            // Records which pooled display holds the free loot box so GetFreeLootBoxDisplayItem
            // can return it.
            if (a_lootUIDataItems[arrayIndexer].ShopItemType == ShopItemType.BOXES_FREE)
            {
                m_freeLootBoxDisplayItem = m_lootItemList[arrayIndexer];
            }
        }

        // Every populate ends with the containers moved to the starting X.
        MakeItemsComeInFromTheRight();
    }

    public ShopItemDisplay GetFreeLootBoxDisplayItem()
    {
        return m_freeLootBoxDisplayItem;
    }

    public void OnOpenOffers()
    {
        OpenTab(ShopState.OFFERS, Origin.SHOP_TAB);
    }

    public void OnOpenGems()
    {
        OpenTab(ShopState.GEMS, Origin.SHOP_TAB);
    }

    public void OnOpenCoins()
    {
        OpenTab(ShopState.COINS, Origin.SHOP_TAB);
    }

    public void OnOpenLootBoxes()
    {
        OpenTab(ShopState.LOOT_BOXES, Origin.SHOP_TAB);
    }

    /// <summary>
    /// With no subscriber the press is dropped and purchasing stays enabled; otherwise only the
    /// first press goes through until purchasing is re-enabled.
    /// </summary>
    private void OnShopBuyPressed(ShopUIDataItem a_shopUIDataItem)
    {
        if ((ShopBuyPressed != null) && m_isPurchaseEnabled)
        {
            m_isPurchaseEnabled = false;
            ShopBuyPressed(a_shopUIDataItem);
        }
    }

    /// <summary>
    /// Resets every tab to hidden and every button to interactable, then shows the chosen tab and
    /// disables its own button so the open tab cannot be pressed again. A state not listed in the
    /// switch leaves all tabs hidden but still triggers the frame animation, the event and the
    /// repositioning.
    /// </summary>
    public void OpenTab(ShopState a_shopTab, Origin a_origin)
    {
        m_offersTab.SetActive(false);
        m_gemsTab.SetActive(false);
        m_coinsTab.SetActive(false);
        m_lootBoxTab.SetActive(false);

        m_offersTabButton.interactable = true;
        m_gemsTabButton.interactable = true;
        m_coinsTabButton.interactable = true;
        m_lootBoxTabButton.interactable = true;

        m_frame_animator.SetTrigger(m_openAnimationName);

        switch (a_shopTab)
        {
            case ShopState.OFFERS:
                m_offersTab.SetActive(true);
                m_offersTabButton.interactable = false;
                AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.SHOP_OFFERS);
                break;

            case ShopState.GEMS:
                m_gemsTab.SetActive(true);
                m_gemsTabButton.interactable = false;
                AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.SHOP_GEMS);
                break;

            case ShopState.COINS:
                m_coinsTab.SetActive(true);
                m_coinsTabButton.interactable = false;
                AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.SHOP_COINS);
                break;

            case ShopState.LOOT_BOXES:
                m_lootBoxTab.SetActive(true);
                m_lootBoxTabButton.interactable = false;
                AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.SHOP_LOOTBOXES);
                break;
        }

        if (ShopTabPressed != null)
        {
            ShopTabPressed(a_shopTab);
        }

        // Views opened with the OUT_OF_GAME origin skip the shop-viewed log; the screen update in
        // the switch still happens.
        if (a_origin != Origin.OUT_OF_GAME)
        {
            AnalyticsHelper.Instance.LogShopViewed(a_shopTab, a_origin);
        }

        // Resets the containers on each tab change as well as on populate.
        MakeItemsComeInFromTheRight();
    }

    private void MakeItemsComeInFromTheRight()
    {
        m_offerItemContainer.localPosition = new Vector3(m_startingXPositionOfContainers,
            m_offerItemContainer.localPosition.y);
        m_coinsItemContainer.localPosition =
            new Vector3(m_startingXPositionOfContainers, m_coinsItemContainer.localPosition.y);
        m_gemsItemContainer.localPosition =
            new Vector3(m_startingXPositionOfContainers, m_gemsItemContainer.localPosition.y);
        m_lootItemContainer.localPosition =
            new Vector3(m_startingXPositionOfContainers, m_lootItemContainer.localPosition.y);
    }

    /// <summary>
    /// Offers use the offer prefab; non-consumables, gems, coins and loot boxes all use the shared
    /// shop item prefab, each under its own container. Counts of zero leave a list empty but still
    /// created.
    /// </summary>
    private void SpawnShopDisplays(int a_offerItemsAmount, int a_nonConsumablesAmount, int a_gemItemsAmount,
        int a_coinItemsAmount, int a_lootboxItemsAmount)
    {
        m_offerItemsList = new List<OfferItemDisplay>();
        for (int arrayIndexer = 0; arrayIndexer < a_offerItemsAmount; arrayIndexer++)
        {
            var offerItem = Instantiate(m_offerDisplayPrefab, m_offerItemContainer);
            m_offerItemsList.Add(offerItem.GetComponent<OfferItemDisplay>());
        }

        m_nonConsumableItemList = new List<ShopItemDisplay>();
        for (int arrayIndexer = 0; arrayIndexer < a_nonConsumablesAmount; arrayIndexer++)
        {
            var itemContainer = Instantiate(m_shopItemDisplayPrefab, m_offerItemContainer);
            m_nonConsumableItemList.Add(itemContainer.GetComponent<ShopItemDisplay>());
        }

        m_gemsItemList = new List<ShopItemDisplay>();
        for (int arrayIndexer = 0; arrayIndexer < a_gemItemsAmount; arrayIndexer++)
        {
            var gemsItemContainer = Instantiate(m_shopItemDisplayPrefab, m_gemsItemContainer);
            m_gemsItemList.Add(gemsItemContainer.GetComponent<ShopItemDisplay>());
        }

        m_coinsItemList = new List<ShopItemDisplay>();
        for (int arrayIndexer = 0; arrayIndexer < a_coinItemsAmount; arrayIndexer++)
        {
            var coinsItemContainer = Instantiate(m_shopItemDisplayPrefab, m_coinsItemContainer);
            m_coinsItemList.Add(coinsItemContainer.GetComponent<ShopItemDisplay>());
        }

        m_lootItemList = new List<ShopItemDisplay>();
        for (int arrayIndexer = 0; arrayIndexer < a_lootboxItemsAmount; arrayIndexer++)
        {
            var lootItemContainer = Instantiate(m_shopItemDisplayPrefab, m_lootItemContainer);
            m_lootItemList.Add(lootItemContainer.GetComponent<ShopItemDisplay>());
        }
    }
}
