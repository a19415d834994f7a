/*
 * Connects a fixed, serialized list of order board slot displays to the rest of the board, working
 * by slot index. Events from each slot are forwarded through this panel's own events. Commands
 * that name a slot index go straight to the display at that position. Open and UpdateTimers pair
 * list position i of the incoming data with slot display i. Handlers are attached in OnEnable and
 * detached in OnDisable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OrderBoardPanel : MonoBehaviour
{
    /// <summary>
    /// The order of this list sets the slot indices used by every index-taking method. An index
    /// outside it throws ArgumentOutOfRangeException.
    /// </summary>
    [SerializeField]
    private List<OrderBoardSlotDisplay> m_orderBoardSlotDisplayList;

    #region Events
    public event Action<ISlotable> SlotPressed;
    public event Action<ISlotable> PurchaseSlotPressed;
    public event Action<LockState> LostBoxPressed;

    public event Action OnWorkOrderTrashed;
    public event Action<ISlotable> OnWorkOrderCompleteAnimationFinished;
    public event Action BoosterTokenButtonPressed;
    public event Action UnreadyLostBoxButtonPressed;
    public event Action<int> LootBoxButtonPressed;
    public event Action<int> LockedLootBoxButtonPressed;
    #endregion

    #region MonoBehaviours

    private void OnEnable()
    {
        m_orderBoardSlotDisplayList.ForEach(i =>
        {
            // Each handler is removed before it is added, so a slot keeps a single subscription
            // per handler even if it was already attached. Removing a handler that is not attached
            // does nothing.
            i.SlotSelected -= OnSlotPressed;
            i.SlotSelected += OnSlotPressed;
            i.PurchaseSlotPressed -= OnPurchaseSlotPressed;
            i.PurchaseSlotPressed += OnPurchaseSlotPressed;
            i.WorkOrderTrashed -= WorkOrderTrashed;
            i.WorkOrderTrashed += WorkOrderTrashed;
            i.WorkOrderComplete -= WorkOrderCompleteAnimationFinished;
            i.WorkOrderComplete += WorkOrderCompleteAnimationFinished;
        });
    }

    private void OnDisable()
    {
        m_orderBoardSlotDisplayList.ForEach(i =>
        {
            i.SlotSelected -= OnSlotPressed;
            i.PurchaseSlotPressed -= OnPurchaseSlotPressed;
            i.WorkOrderTrashed -= WorkOrderTrashed;
            i.WorkOrderComplete -= WorkOrderCompleteAnimationFinished;
        });
    }

    #endregion

    /// <summary>
    /// A data-conflict refresh rebinds every filled slot's animator before populating it. Otherwise
    /// the slot at a_levelFinished plays its delivery-complete trigger instead of being populated.
    /// </summary>
    public void Open(List<ISlotable> a_routeItems, bool a_showAnimation, bool a_isRefreshFromDataConflict, int a_levelFinished)
    {
        PopulateWorkOrderDisplays(a_routeItems, a_isRefreshFromDataConflict, a_levelFinished);
    }

    public void UpdateTimers(List<TimerSlotUIDataItem> a_timerUiData)
    {
        UpdateWorkOrderDisplays(a_timerUiData);
    }

    public void TimerRanOut(int a_slotIndex)
    {
        // The slot sets its timer text to zero and fires its "Timer Reaches Zero" animator
        // trigger.
        m_orderBoardSlotDisplayList[a_slotIndex].TimerFinished();
    }

    public void PressLootBoxbutton(int a_slotIndex)
    {
        // The index is passed on as given, with no check against the slot list.
        LootBoxButtonPressed?.Invoke(a_slotIndex);
    }

    public void PressLockedLootBoxbutton(int a_slotIndex)
    {
        LockedLootBoxButtonPressed?.Invoke(a_slotIndex);
    }

    public void SlotSelected(int a_selectedSlot)
    {
        m_orderBoardSlotDisplayList[a_selectedSlot].SetSlotSelected();
    }

    public void DestroyWorkOrder(int a_slotIndex)
    {
        m_orderBoardSlotDisplayList[a_slotIndex].SetWorkOrderDestroyed();
    }

    public void SetSlotGemsSpent(int a_slotIndex)
    {
        m_orderBoardSlotDisplayList[a_slotIndex].SetGemsSpent();
    }

    public void ResetSlotState(int a_slotIndex)
    {
        // Deactivating runs the slot's OnDisable, which rebinds its animator to its default state.
        // Reactivating then shows the slot from that fresh state.
        GameObject slot = m_orderBoardSlotDisplayList[a_slotIndex].gameObject;
        slot.SetActive(false);
        slot.SetActive(true);
    }

    public void SetAllSlotsToBeDeselected()
    {
        // The deselect trigger is sent to every slot, including slots that were never selected.
        m_orderBoardSlotDisplayList.ForEach(i => i.SetSlotUnselected());
    }

    #region Utilities
    private void OnPurchaseSlotPressed(ISlotable a_slot)
    {
        PurchaseSlotPressed?.Invoke(a_slot);
    }

    private void WorkOrderCompleteAnimationFinished(ISlotable a_slot)
    {
        OnWorkOrderCompleteAnimationFinished?.Invoke(a_slot);
    }

    private void WorkOrderTrashed()
    {
        OnWorkOrderTrashed?.Invoke();
    }

    private void PopulateWorkOrderDisplays(List<ISlotable> a_workOrderItems, bool a_isRefreshFromDataConflict, int a_levelFinished)
    {
        // The loop is bounded by the item count. Slots past the count keep their previous content.
        // More items than slot displays throws on the list index.
        for (int i = 0; i < a_workOrderItems.Count; i++)
        {
            OrderBoardSlotDisplay slotDisplay = m_orderBoardSlotDisplayList[i];
            // The conflict flag outranks a_levelFinished. For example, with 3 items,
            // a_levelFinished = 1 and no conflict: slot 0 is populated, slot 1 gets
            // LevelWasJustFinished, and slot 2 is populated. With a conflict, all three are reset.
            // A negative or out-of-range a_levelFinished populates every slot.
            if (a_isRefreshFromDataConflict)
            {
                slotDisplay.Reset(a_workOrderItems[i]);
            }
            else if (i == a_levelFinished)
            {
                slotDisplay.LevelWasJustFinished(a_workOrderItems[a_levelFinished]);
            }
            else
            {
                slotDisplay.Populate(a_workOrderItems[i]);
            }
        }
    }

    private void UpdateWorkOrderDisplays(List<TimerSlotUIDataItem> a_workOrderItems)
    {
        // UpdateSlot ignores items that are not timers. It also leaves the text alone while the
        // slot animator is in its "Timer Reaches Zero" state.
        for (int i = 0; i < a_workOrderItems.Count; i++)
        {
            OrderBoardSlotDisplay slotDisplay = m_orderBoardSlotDisplayList[i];
            slotDisplay.UpdateSlot(a_workOrderItems[i]);
        }
    }

    private void OnSlotPressed(ISlotable a_slotData)
    {
        SlotPressed?.Invoke(a_slotData);
    }

    public void BoosterTokenPressed()
    {
        // Raised with no slot data, unlike the slot-based events.
        BoosterTokenButtonPressed?.Invoke();
    }

    public void UnreadyLostBoxPressed()
    {
        UnreadyLostBoxButtonPressed?.Invoke();
    }
    #endregion
}
