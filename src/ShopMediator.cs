/*
 * Shows the shop panel from a message carrying its item lists, a loot box timer, the tab to open
 * and the origin, and relays buy and tab presses back as messages. The timer and the panel's free
 * box display item are kept from the last show, and once both exist Update pushes the timer's
 * counting state and formatted time to that item every frame. Buying a free box while its timer is
 * counting is not forwarded; the mediator instead sends the enable-purchase message, which it
 * handles itself by re-enabling purchases on the panel.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Setting up listeners
/// </summary>
public class ShopMediator
    : MonoBehaviour {
  [SerializeField]
  private ShopPanel m_shopPanel;
  private MessageService m_messageService;
  private GameConfigService m_gameConfigService;
  /// <summary>
  /// Both the display item and the timer stay null until the first show, so Update skips its work
  /// until then.
  /// </summary>
  private ShopItemDisplay m_lootBoxShopDisplayItem;

  private LootBoxTimer m_lootBoxTimer;

  #region -------------------------------- Unity Methods
  void Awake() {
    m_messageService = ServiceLocator.GetService<MessageService>();
    m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
    m_messageService.Subscribe("SHOW_SHOP_PANEL", ShowPanelHandler);
    m_messageService.Subscribe("HIDE_SHOP_PANEL", HidePanelHandler);
    m_messageService.Subscribe("ON_SHOP_ENABLE_PURCHASE", OnShopEnablePurchase);
    m_messageService.Subscribe("PRESSED_FREE_BOX_BUTTON", OpenLootBoxPanels);
    m_messageService.Subscribe("CLEAR_SHOP_NON_CONSUMABLE_ITEMS", ClearNonConsumables);
  }

  private void OnDestroy() {
    m_messageService.Unsubscribe("SHOW_SHOP_PANEL", ShowPanelHandler);
    m_messageService.Unsubscribe("HIDE_SHOP_PANEL", HidePanelHandler);
    m_messageService.Unsubscribe("ON_SHOP_ENABLE_PURCHASE", OnShopEnablePurchase);
    m_messageService.Unsubscribe("PRESSED_FREE_BOX_BUTTON", OpenLootBoxPanels);
    m_messageService.Unsubscribe("CLEAR_SHOP_NON_CONSUMABLE_ITEMS", ClearNonConsumables);
  }

  private void Start() {
    HidePanel();
  }

  private void OnEnable() {
    m_shopPanel.ShopBuyPressed += OnShopBuyPressed;
    m_shopPanel.ShopTabPressed += OnShopTabPressed;
  }

  private void OnDisable() {
    m_shopPanel.ShopBuyPressed -= OnShopBuyPressed;
    m_shopPanel.ShopTabPressed -= OnShopTabPressed;
  }

  private void Update() {
    if (m_lootBoxTimer == null || m_lootBoxShopDisplayItem == null) {
      return;
    }
    // Runs every frame with no change check, so the display's timer text is refreshed each frame
    // while either object exists.
    m_lootBoxShopDisplayItem.UpdateTimer(m_lootBoxTimer.IsActiveCounting(),
                                         m_lootBoxTimer.GetFormattedTime());
  }
  #endregion -------------------------------

  #region -------------------------------- Helper Methods
  private void ShowPanelHandler(params object[] a_data) {

    // The payload has eight elements in a fixed order; each is cast directly, so a payload in a
    // different order or with different types throws here.
    List<ShopUIDataItem> consumableAndVariableSpecialOffers
        = (List<ShopUIDataItem>)a_data[0];
    List<ShopUIDataItem> consumables = (List<ShopUIDataItem>)a_data[1];
    List<ShopUIDataItem> nonConsumables = (List<ShopUIDataItem>)a_data[2];
    List<ShopUIDataItem> boxes = (List<ShopUIDataItem>)a_data[3];
    List<ShopUIDataItem> specialBoxes = (List<ShopUIDataItem>)a_data[4];
    m_lootBoxTimer = (LootBoxTimer)a_data[5];
    ShopState shopTab = (ShopState)a_data[6];
    Origin shopOrigin = (Origin)a_data[7];

    m_shopPanel.Populate(consumableAndVariableSpecialOffers, consumables, nonConsumables, boxes, specialBoxes);
    m_shopPanel.gameObject.SetActive(true);
    // Looked up after Populate and activation; from then on Update drives this item's timer.
    m_lootBoxShopDisplayItem = m_shopPanel.GetFreeLootBoxDisplayItem();
    m_shopPanel.OpenTab(shopTab, shopOrigin);
  }

  private void HidePanelHandler(params object[] a_data) {
    HidePanel();
  }

  private void HidePanel() {
    m_shopPanel.gameObject.SetActive(false);
  }

  private void OnShopBuyPressed(ShopUIDataItem a_shopUIDataItem) {
    if (a_shopUIDataItem.ShopItemType == ShopItemType.BOXES_FREE) {
      // A free box with an active countdown re-enables purchasing through the bus instead of
      // buying. A null timer lets the buy go through.
      if (m_lootBoxTimer != null && m_lootBoxTimer.IsActiveCounting()) {
        m_messageService.Send("ON_SHOP_ENABLE_PURCHASE");
        return;
      }
    }
    // Every other purchase, including a free box whose timer has stopped, is sent on with
    // Origin.SHOP.
    m_messageService.Send("ON_SHOP_BUY_PRESSED", a_shopUIDataItem, Origin.SHOP);
  }

  private void OnShopTabPressed(ShopState a_shopTabs) {
    m_messageService.Send("ON_SHOP_TAB_PRESSED", a_shopTabs);
  }

  private void OnShopEnablePurchase(params object[] a_data) {
    // Reached both from the bus and from the blocked free box buy above, which sends this same
    // message.
    m_shopPanel.SetEnablePurchase(true);
  }

  private void OpenLootBoxPanels(params object[] a_data) {
    m_shopPanel.OnOpenLootBoxes();
  }

  private void ClearNonConsumables(params object[] a_data) {
    m_shopPanel.ClearNonConsumables();
  }
  #endregion -------------------------------
}
