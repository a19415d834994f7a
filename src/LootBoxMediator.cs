/*
 * Drives the loot box reveal panel from the message bus. A show message supplies a data container,
 * and its items are revealed four at a time into the panel's slots, while the panel's button
 * events become outgoing messages. m_currentUIDataItemIndex is the shared cursor: after each open
 * it points just past the current box, so the equip and ad handlers subtract four and add the slot
 * index to find their item. A rewarded ad press stores its slot and item index, which the
 * ad-complete message later uses to clear that item's ad flag and redraw the slot. The panel
 * starts hidden and is hidden again when continue is pressed after every item has been shown.
 */
using System;
using UnityEngine;

/// <summary>
/// Handles messaging when panel is active
/// </summary>
public class LootBoxMediator
    : MonoBehaviour {
  [SerializeField]
  private LootBoxPanel m_lootBoxPanel;
  private MessageService m_messageService;
  private LootUIDataContainer m_lootUiData;
  /// <summary>
  /// Index of the next data item to reveal. It is reset to zero on each show and advances by four
  /// per opened box, so the current box's slot i maps to item m_currentUIDataItemIndex - 4 + i.
  /// </summary>
  private int m_currentUIDataItemIndex;
  /// <summary>
  /// Slot and item chosen by the last rewarded ad press, kept until the ad-complete message
  /// arrives; a second press before then overwrites both.
  /// </summary>
  private int m_adSlotIndex;
  private int m_adItemIndex;
  /// <summary>
  /// Slots filled per opened box; the reveal loop, the ad and equip index arithmetic and
  /// SetEquippedItem all depend on this count.
  /// </summary>
  private const int c_itemsPerBox = 4;

  #region -------------------------------- Unity Methods

  private void Awake() {
    m_messageService = ServiceLocator.GetService<MessageService>();
    // Bus subscriptions are made in Awake and released in OnDestroy, so they do not depend on the
    // enable state that governs the panel event hookups below.
    m_messageService.Subscribe("SHOW_LOOT_BOX_PANEL", ShowPanelHandler);
    m_messageService.Subscribe("ON_LOOT_BOX_REWARDED_AD_COMPLETE",
                               LootDoubleAdCompleteHandler);
  }

  private void Start() {
    // The panel stays hidden until a show message activates it.
    HidePanel();
  }

  private void OnDestroy() {
    m_messageService.Unsubscribe("SHOW_LOOT_BOX_PANEL", ShowPanelHandler);
    m_messageService.Unsubscribe("ON_LOOT_BOX_REWARDED_AD_COMPLETE",
                                 LootDoubleAdCompleteHandler);
  }

  private void OnEnable() {
    m_lootBoxPanel.OpenLootPressed += OnOpenLootPressed;
    m_lootBoxPanel.ContinuePressed += OnContinuePressed;
    m_lootBoxPanel.WatchRewardedAdPressed += OnWatchRewardedAdPressed;
    m_lootBoxPanel.EquipPressed += OnEquipPressed;
    m_lootBoxPanel.OpenBoxEvent += OnOpenBoxEvent;
  }

  private void OnDisable() {
    m_lootBoxPanel.OpenLootPressed -= OnOpenLootPressed;
    m_lootBoxPanel.ContinuePressed -= OnContinuePressed;
    m_lootBoxPanel.WatchRewardedAdPressed -= OnWatchRewardedAdPressed;
    m_lootBoxPanel.EquipPressed -= OnEquipPressed;
    m_lootBoxPanel.OpenBoxEvent -= OnOpenBoxEvent;
  }

  #endregion -------------------------------

  #region -------------------------------- Notification handlers

  private void ShowPanelHandler(params object[] a_data) {
    // The container is the first payload element. Resetting the cursor makes each show start
    // revealing from the first item.
    m_lootUiData = (LootUIDataContainer)a_data[0];
    m_currentUIDataItemIndex = 0;
    m_lootBoxPanel.SetLootBoxSprites(m_lootUiData.ClosedBoxSprite, m_lootUiData.OpenBoxSprite);
    m_lootBoxPanel.gameObject.SetActive(true);
  }

  #endregion ---------------------------------

  #region -------------------------------- Panel events

  private void OnOpenLootPressed() {
    // Presses after all items are shown are ignored. Example: with 8 items, the first press fills
    // items 0-3 and moves the cursor to 4; the second fills items 4-7, moves it to 8, and
    // activates the done button.
    if (m_currentUIDataItemIndex < m_lootUiData.DataItems.Count) {
      for (int i = 0; i < c_itemsPerBox; i++) {
        LootUIDataItem item = m_lootUiData.DataItems[m_currentUIDataItemIndex];
        m_lootBoxPanel.SetLootUIDataItem(i, item);
        m_currentUIDataItemIndex++;
      }
      m_lootBoxPanel.SetDoneButtonActive(
          m_currentUIDataItemIndex >= m_lootUiData.DataItems.Count);

      m_lootBoxPanel.TriggerOnTap();
    }
  }

  private void OnContinuePressed() {
    // Once every item is revealed, continue closes the panel and announces it; otherwise it only
    // replays the tap so the next box can be opened.
    if (m_currentUIDataItemIndex >= m_lootUiData.DataItems.Count) {
      m_messageService.Send("HIDE_LOOT_BOX_PANEL");
      m_messageService.Send("SET_LEVEL_UP_TIP_ACTIVE", true);
      HidePanel();
    } else {
      m_lootBoxPanel.TriggerOnTap();
    }
  }

  private void OnWatchRewardedAdPressed(int a_index) {
    m_adSlotIndex = a_index;
    // Example: after the second box the cursor is 8, so pressing slot 2 targets item 8 - 4 + 2 =
    // 6.
    m_adItemIndex = m_currentUIDataItemIndex - c_itemsPerBox + a_index;
    m_messageService.Send("ON_LOOT_BOX_REWARDED_AD_PRESSED",
                          m_lootUiData.DataItems[m_adItemIndex].GameItem);
  }

  private void OnEquipPressed(int a_index) {
    int startItemIndex = m_currentUIDataItemIndex - c_itemsPerBox;
    int equippedItemIndex = startItemIndex + a_index;
    GCGameItemBase gameItemBase = m_lootUiData.DataItems[equippedItemIndex].GameItem;

    GCNonConsumableGameItem nonConsumable = gameItemBase as GCNonConsumableGameItem;
    ICosmeticItem cosmetic = gameItemBase as ICosmeticItem;

    // Only items that are both non-consumable and cosmetic can be equipped; pressing equip on any
    // other item does nothing.
    if (nonConsumable != null && cosmetic != null) {
      m_messageService.Send("ON_COSMETIC_ITEM_PRESSED", nonConsumable, Origin.LOOT_BOX);
      SetEquippedItem(startItemIndex, equippedItemIndex, cosmetic.CosmeticType);
    }
  }

  private void OnOpenBoxEvent() {
    for (int i = 0; i < c_itemsPerBox; i++) {
      m_lootBoxPanel.TriggerMysteryLootIn(i);
    }
  }

  #endregion -------------------------------

  #region -------------------------------- Helper Methods

  private void HidePanel() {
    m_lootBoxPanel.gameObject.SetActive(false);
  }

  private void LootDoubleAdCompleteHandler(params object[] a_data) {
    // Uses the indices stored by the ad press; HasAd is cleared before the redraw so the slot
    // renders without the ad offer, then its reveal animation replays.
    m_lootUiData.DataItems[m_adItemIndex].HasAd = false;
    m_lootBoxPanel.SetLootUIDataItem(m_adSlotIndex, m_lootUiData.DataItems[m_adItemIndex]);
    m_lootBoxPanel.TriggerMysteryLootIn(m_adSlotIndex);
  }

  private void SetEquippedItem(int startItemIndex, int a_equippedItemIndex,
                               CosmeticType a_cosmeticType) {
    // Walks the four slots of the current box. Only items of the pressed cosmetic type are
    // re-flagged, so exactly one of that type ends up marked equipped, while items of other types
    // keep their flag; every slot is redrawn.
    for (int i = 0; i < c_itemsPerBox; i++) {
      int currentItemIndex = startItemIndex + i;
      LootUIDataItem item = m_lootUiData.DataItems[currentItemIndex];
      if (item.CosmeticType == a_cosmeticType) {
        item.IsEquipped = (currentItemIndex == a_equippedItemIndex);
      }
      m_lootBoxPanel.SetLootUIDataItem(i, item);
    }
  }
  #endregion ---------------------------------
}
