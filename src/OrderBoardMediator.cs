/*
 * Connects the order board panel and its right-hand detail display to the message bus. Incoming
 * messages open and hide the board and update its timers, slots and detail view; panel and display
 * button events become outgoing requests. m_SelectedSlotIndex, set by slot selection messages, is
 * the slot named in every play, refresh and skip request, whatever item the display event passes.
 * A level-finished message copies that index into m_levelFinished, which the next board open
 * receives and then resets to -1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class OrderBoardMediator
    : MonoBehaviour {
  [SerializeField]
  private OrderBoardPanel m_orderBoardPanel;
  [SerializeField]
  private OrderBoardRightPanelDisplay m_orderBoardRightPanelDisplay;
  public LocalizedString Waiting;
  private MessageService m_messageService;
  /// <summary>
  /// Slot most recently selected through a message; it stays zero until the first selection
  /// arrives.
  /// </summary>
  private int m_SelectedSlotIndex;
  /// <summary>
  /// -1 means no finished level is pending; any other value is the slot whose completion the next
  /// open should show.
  /// </summary>
  private int m_levelFinished = -1;

  #region -------------------------------- Unity Methods

  private void Awake() {
    m_messageService = ServiceLocator.GetService<MessageService>();
    m_messageService.Subscribe("SHOW_WORKORDERS", ShowOrderBoardHandler);
    m_messageService.Subscribe("HIDE_MAIN_MENU", HidePanelHandler);
    m_messageService.Subscribe("UPDATE_WORK_ORDER_TIMERS",
                               UpdateWorkOrderTimersHandler);
    m_messageService.Subscribe("UPDATE_ORDER_BOARD_RIGHT_PANEL",
                               UpdateRightPanel);
    m_messageService.Subscribe("UPDATE_ORDER_BOARD_SELECTED_SLOT", SlotSelected);
    m_messageService.Subscribe("FINISHED_ORDER_BOARD_TIMER_ANIMATION",
                               OnTimerRanOut);
    m_messageService.Subscribe("UPDATE_ORDER_BOARD_SLOT_BOUGHT",
                               SetSlotGemsSpent);
    m_messageService.Subscribe("DESTROY_WORK_ORDER", DestroyWorkOrder);
    m_messageService.Subscribe("TOGGLE_DELETE_BUTTON", DeleteButtonEnableHandler);
    m_messageService.Subscribe("PLAY_SLOT_COMPLETED_ANIMATION", PlayerFinishedALevel);
  }

  private void OnDestroy() {
    m_messageService.Unsubscribe("SHOW_WORKORDERS", ShowOrderBoardHandler);
    m_messageService.Unsubscribe("HIDE_MAIN_MENU", HidePanelHandler);
    m_messageService.Unsubscribe("UPDATE_WORK_ORDER_TIMERS",
                                 UpdateWorkOrderTimersHandler);
    m_messageService.Unsubscribe("UPDATE_ORDER_BOARD_RIGHT_PANEL",
                                 UpdateRightPanel);
    m_messageService.Unsubscribe("UPDATE_ORDER_BOARD_SELECTED_SLOT", SlotSelected);
    m_messageService.Unsubscribe("FINISHED_ORDER_BOARD_TIMER_ANIMATION",
                                 OnTimerRanOut);
    m_messageService.Unsubscribe("UPDATE_ORDER_BOARD_SLOT_BOUGHT",
                                 SetSlotGemsSpent);
    m_messageService.Unsubscribe("DESTROY_WORK_ORDER", DestroyWorkOrder);
    m_messageService.Unsubscribe("TOGGLE_DELETE_BUTTON", DeleteButtonEnableHandler);
    m_messageService.Unsubscribe("PLAY_SLOT_COMPLETED_ANIMATION", PlayerFinishedALevel);
  }

  private void Start() {
    // The board stays hidden until a show message arrives.
    HidePanel();
  }

  private void OnEnable() {
    m_orderBoardRightPanelDisplay.WorkOrderPlayPressed += OnWorkOrderPlay;
    m_orderBoardRightPanelDisplay.DestroyWorkOrderPressed += OnWorkOrderDestroy;
    m_orderBoardRightPanelDisplay.SkipTimerGemsPressed +=
        OnSkipTimerGemButtonPressed;
    m_orderBoardRightPanelDisplay.SkipTimerAdvertPressed +=
        OnSkipTimerAdvertButtonPressed;
    m_orderBoardPanel.OnWorkOrderTrashed += OnWorkOrderTrashed;
    m_orderBoardPanel.SlotPressed += OnSlotPressed;
    m_orderBoardPanel.PurchaseSlotPressed += OnPurchaseSlotPressed;
    m_orderBoardPanel.OnWorkOrderCompleteAnimationFinished +=
        OnWorkOrderCompleteAnimationFinished;
    m_orderBoardPanel.BoosterTokenButtonPressed += BoosterTokenButtonPressed;
    m_orderBoardPanel.UnreadyLostBoxButtonPressed += UnreadyLostBoxesButtonPressed;
  }

  private void OnDisable() {
    m_orderBoardRightPanelDisplay.WorkOrderPlayPressed -= OnWorkOrderPlay;
    m_orderBoardRightPanelDisplay.DestroyWorkOrderPressed -= OnWorkOrderDestroy;
    m_orderBoardRightPanelDisplay.SkipTimerGemsPressed -=
    OnSkipTimerGemButtonPressed;
    m_orderBoardRightPanelDisplay.SkipTimerAdvertPressed -=
    OnSkipTimerAdvertButtonPressed;
    m_orderBoardPanel.OnWorkOrderTrashed -= OnWorkOrderTrashed;
    m_orderBoardPanel.SlotPressed -= OnSlotPressed;
    m_orderBoardPanel.PurchaseSlotPressed -= OnPurchaseSlotPressed;
    m_orderBoardPanel.OnWorkOrderCompleteAnimationFinished -=
        OnWorkOrderCompleteAnimationFinished;
    m_orderBoardPanel.BoosterTokenButtonPressed -= BoosterTokenButtonPressed;
    m_orderBoardPanel.UnreadyLostBoxButtonPressed -= UnreadyLostBoxesButtonPressed;
  }

  #endregion -------------------------------

  #region -------------------------------- Panel Methods

  private void OnPurchaseSlotPressed(ISlotable a_slot) {
    m_messageService.Send("BUY_SLOT_WITH_GEMS", a_slot);
  }

  private void OnSlotPressed(ISlotable a_slot) {
    m_messageService.Send("WORK_ORDER_SELECTED", a_slot);
  }

  private void OnWorkOrderTrashed() {
    // Same message and arguments that follow a destroy request, so trashing and destroying leave
    // the selection state alike.
    m_messageService.Send("WORKORDER_SELECT_STATE", false, false);
  }

  private void OnWorkOrderCompleteAnimationFinished(ISlotable a_slot) {
    m_messageService.Send("WORK_ORDER_COMPLETE_ANIMATION_FINISHED", a_slot);
  }

  #endregion -------------------------------

  #region -------------------------------- Notification handlers

  private void PlayerFinishedALevel(params object[] a_data)
  {
    // Stores the currently selected slot rather than anything from the payload, so the finish is
    // tied to whichever slot was selected when the message arrived.
    m_levelFinished = m_SelectedSlotIndex;
  }

  private void OnTimerRanOut(params object[] a_data) {
    // Payload is the slot index followed by a flag saying whether to select it; the panel's timer
    // is marked as run out before any selection happens.
    int index = (int)a_data[0];
    bool shouldSelect = (bool)a_data[1];
    m_orderBoardPanel.TimerRanOut(index);
    if (shouldSelect) {
      // SlotSelected takes params object[], so the bare int becomes a_data[0], matching the
      // message form.
      SlotSelected(index);
    }
  }

  private void DestroyWorkOrder(params object[] a_data) {
    int index = (int)a_data[0];
    m_orderBoardPanel.DestroyWorkOrder(index);
  }

  private void UpdateRightPanel(params object[] a_data) {
    ISlotable slotItem = (ISlotable)a_data[0];
    // The display is initialised only on the first update; later updates reuse it and just swap in
    // the new item.
    if (!m_orderBoardRightPanelDisplay.IsInitialised) {
      m_orderBoardRightPanelDisplay.InitializeRightPanel(slotItem);
    }
    m_orderBoardRightPanelDisplay.NewSlotUIItem = slotItem;
    m_orderBoardRightPanelDisplay.UpdateRightPanel(slotItem);
  }

  private void SetSlotGemsSpent(params object[] a_data) {
    int slotIndex = (int)a_data[0];

    m_orderBoardPanel.SetSlotGemsSpent(slotIndex);
    // Example: with ORDER_BOARD_SLOTS at 3, buying slot 1 resets slot 2, while buying slot 2
    // resets nothing because 3 > 3 is false.
    if (GameConstants.ORDER_BOARD_SLOTS > slotIndex + 1) {
      m_orderBoardPanel.ResetSlotState(slotIndex + 1);
    }
  }

  private void SlotSelected(params object[] a_data) {
    m_SelectedSlotIndex = (int)a_data[0];
    // Every slot is deselected immediately, but the new one is selected only after the end of the
    // frame; each message starts its own coroutine with its own captured index.
    m_orderBoardPanel.SetAllSlotsToBeDeselected();
    StartCoroutine(Wait(m_SelectedSlotIndex));
  }

  IEnumerator Wait(int a_selectedSlot) {
    yield return new WaitForEndOfFrame();
    m_orderBoardPanel.SlotSelected(a_selectedSlot);
  }

  private void OnWorkOrderPlay(ISlotable a_item) {
    // Sends the stored selected slot index; the item passed by the display is not used.
    m_messageService.Send("RUN_PLAY_REQUEST", m_SelectedSlotIndex);
  }

  private void OnWorkOrderDestroy(ISlotable a_item) {
    // The refresh request and the selection reset both refer to the stored selected slot.
    m_messageService.Send("RUN_REFRESH_REQUEST", m_SelectedSlotIndex);
    m_messageService.Send("WORKORDER_SELECT_STATE", false, false);
  }

  private void OnSkipTimerGemButtonPressed(ISlotable a_slot) {

    // Payload is a true flag followed by the stored selected slot index.
    m_messageService.Send("FINISH_ORDER_BOARD_SLOT_TIMER",
                          true, m_SelectedSlotIndex);
  }

  private void OnSkipTimerAdvertButtonPressed(ISlotable a_slot) {
    m_messageService.Send("WATCH_ADVERT_TO_FINISH_WORK_ORDER",
                          m_SelectedSlotIndex);
  }

  private void UpdateWorkOrderTimersHandler(params object[] a_data) {
    List<TimerSlotUIDataItem> uiDataItems = (List<TimerSlotUIDataItem>)a_data[0];
    m_orderBoardPanel.UpdateTimers(uiDataItems);
  }

  private void HidePanelHandler(params object[] a_data) {
    HidePanel();
  }

  #endregion ---------------------------------

  #region -------------------------------- Helper Methods

  private void HidePanel() {
    m_orderBoardPanel.gameObject.SetActive(false);
  }

  private void ShowOrderBoardHandler(params object[] a_data) {
    // Payload order is the slot list, the work-order-unlocked flag, then the booster-slot-unlocked
    // flag.
    List<ISlotable> uiDataItems = (List<ISlotable>)a_data[0];
    bool isWorkOrderUnlocked = (bool)a_data[1];
    bool isBoosterSlotUnlocked = (bool)a_data[2];
    m_orderBoardPanel.gameObject.SetActive(true);
    // The pending finished slot is passed once and then cleared below, so only the first open
    // after a finish receives it.
    m_orderBoardPanel.Open(uiDataItems, isWorkOrderUnlocked,
                           isBoosterSlotUnlocked, m_levelFinished);
    // UI interaction is unblocked only after the board is active and opened.
    m_messageService.Send("BLOCK_UI_INTERACTION", false);
    m_levelFinished = -1;
  }

  private void DeleteButtonEnableHandler(params object[] a_data) {
    bool enabled = (bool)a_data[0];
    m_orderBoardRightPanelDisplay.DeleteButtonEnabled(enabled);
  }

  private void BoosterTokenButtonPressed() {
    m_messageService.Send("OPEN_BOOSTER_TOKEN_PANEL");
  }

  private void UnreadyLostBoxesButtonPressed() {
    m_messageService.Send("OPEN_UNREADY_LOST_BOXES_PANEL");
  }

  #endregion ---------------------------------
}
