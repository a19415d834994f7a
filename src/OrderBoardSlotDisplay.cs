using System;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

/// <summary>
/// A view object that represents a slot on phone take out.
/// Timer / Work Order etc 
/// A slot can have multiple states, and it is controlled by an animator component.
/// This class is provided an ISlotable ui item, and populates itself with the data, using trigger events.
/// </summary>
public class OrderBoardSlotDisplay : MonoBehaviour
{
    #region Fields
    private ISlotable m_slotUIItem;
    private readonly int m_baseLayerIndex = 0;

    #endregion

    #region Events
    public event Action<ISlotable> PurchaseSlotPressed;
    public event Action<ISlotable> SlotSelected;
    public event Action WorkOrderTrashed;
    public event Action SlotEmpty;
    public event Action<ISlotable> WorkOrderComplete;
    #endregion

    #region SerializeFields

    [SerializeField] [Header("State GameObjects")] private WorkOrderSlotDisplay m_activeDisplay;
    [SerializeField] private TimerSlotDisplay m_timerDisplay;
    [SerializeField] private UnavailiableSlotDisplay m_unavailiableDisplay;

    [SerializeField] private Animator m_slotAnimator;

    #endregion

    #region States
    private readonly int m_activeStateTrigger = Animator.StringToHash("Active");
    private readonly int m_timerStateTrigger = Animator.StringToHash("Timer Selected");
    private readonly int m_emptyStateTrigger = Animator.StringToHash("Empty");
    private readonly int m_levelIdleStateTrigger = Animator.StringToHash("Level Idle");
    private readonly int m_gemIdleStateTrigger = Animator.StringToHash("Gem Idle");

    private readonly int m_gemsSpentStateTrigger = Animator.StringToHash("Gems Spent");
    private readonly int m_timerReachesZeroTrigger = Animator.StringToHash("Timer Reaches Zero");
    private readonly int m_selectedTrigger = Animator.StringToHash("Work Order Selected");
    private readonly int m_unselectedTrigger = Animator.StringToHash("Work Order Deselected");
    private readonly int m_workOrderTrashedTrigger = Animator.StringToHash("Work Order Trashed");
    private readonly int m_workOrderCompleteTrigger = Animator.StringToHash("Delivery Complete");

    /// <summary>
    /// The state name is needed because IsName compares against a state name, not a trigger hash.
    /// </summary>
    private readonly string m_timerReachesZeroTriggerString = "Timer Reaches Zero";

    #endregion

    #region MonoBehaviours
    /// <summary>
    /// Rebinding clears pending triggers and the current state so a re-enabled slot does not replay
    /// an old animation.
    /// </summary>
    private void OnDisable()
    {
        m_slotAnimator.Rebind();
    }
    #endregion

    /// <summary>
    /// Constructs the current state of the slot, using a generic parameter for the case where the slot is empty (null).
    /// </summary>
    /// <param name="a_workOrderUIItem">The item to display</param>
    public void Populate(ISlotable a_workOrderUIItem)
    {
        m_slotUIItem = a_workOrderUIItem;
        SetTriggers();
    }

    /// <summary>
    /// Rebinds first so triggers left over from earlier data do not combine with the new ones.
    /// </summary>
    public void Reset(ISlotable a_workOrderUIItem)
    {
        m_slotAnimator.Rebind();
        Populate(a_workOrderUIItem);
    }

    /// <summary>
    /// Shows the display that matches the type of the current slot item.
    /// </summary>
    private void SetTriggers()
    {
        // Items of any other type, or null, set no trigger and keep the previous visual state.
        if (m_slotUIItem is WorkOrderUIDataItem)
        {
            ShowActiveDisplay();
        }

        if (m_slotUIItem is TimerSlotUIDataItem)
        {
            ShowTimerDisplay();
        }

        if (m_slotUIItem is UnavailiableSlotUIDataItem)
        {
            ShowUnavailiableDisplay();
        }
    }

    /// <summary>
    /// Update a slot using the update method on the displays.
    /// </summary>
    /// <param name="a_workOrderUIItem">An Update item for the slot</param>
    public void UpdateSlot(ISlotable a_workOrderUIItem)
    {
        TimerSlotUIDataItem timerItem = a_workOrderUIItem as TimerSlotUIDataItem;

        // Non-timer items are ignored. While the animator is in the timer-reaches-zero state the
        // text is left alone, so the zero display set by TimerFinished is not overwritten by later
        // ticks.
        if (timerItem != null)
        {
            if (!m_slotAnimator.GetCurrentAnimatorStateInfo(m_baseLayerIndex).IsName(m_timerReachesZeroTriggerString))
            {
                UpdateTimerDisplay(timerItem);
            }
        }
    }


    /// <summary>
    /// Mutates the current item UI to be the item marked as being selected
    /// </summary>
    /// <param name="a_slotSelected">The ui data to mutate on the right panel</param>
    public void OnSlotSelected(ISlotable a_slotSelected)
    {
        if (SlotSelected != null)
        {
            SlotSelected.Invoke(a_slotSelected);

            Debug.Log("Selected Work Order ID: " + a_slotSelected.WorkOrderID);
        }
    }

    #region ExternalTimerInteractions

    /// <summary>
    /// Fires the timer reaches zero trigger and allows the button to be interacted with from the timer.
    /// </summary>
    public void TimerFinished()
    {
        // The zero text is set directly, whatever the last tick showed.
        m_timerDisplay.DisplayNoTimeLeft();
        m_slotAnimator.SetTrigger(m_timerReachesZeroTrigger);
    }

    public void SetGemsSpent()
    {
        m_slotAnimator.SetTrigger(m_gemsSpentStateTrigger);
    }

    public void SetSlotSelected()
    {
        m_slotAnimator.SetTrigger(m_selectedTrigger);
    }

    public void SetSlotUnselected()
    {
        m_slotAnimator.SetTrigger(m_unselectedTrigger);
    }

    public void SetWorkOrderDestroyed()
    {
        m_slotAnimator.SetTrigger(m_workOrderTrashedTrigger);
    }

    #endregion

    public void MechAnim_WorkOrderComplete()
    {
        WorkOrderComplete?.Invoke(m_slotUIItem);
    }

    /// <summary>
    /// Show the work order unit when the Active Trigger State is active using animation events
    /// </summary>
    private void ShowActiveDisplay()
    {
        WorkOrderUIDataItem workOrderData = m_slotUIItem as WorkOrderUIDataItem;

        m_activeDisplay.Activate(workOrderData);
        m_slotAnimator.SetTrigger(m_activeStateTrigger);

        // Removing before adding keeps one subscription, because Populate can run many times for
        // the same slot.
        m_activeDisplay.WorkOrderSelected -= OnSlotSelected;
        m_activeDisplay.WorkOrderSelected += OnSlotSelected;
    }
    
    /// <summary>
    /// Plays the delivery complete animation instead of setting up the display. The timer selection
    /// is wired here because the slot is expected to become a timer, and MechAnim_WorkOrderComplete
    /// later reports this item.
    /// </summary>
    public void LevelWasJustFinished(ISlotable a_workOrderUIItem)
    {
        m_slotUIItem = a_workOrderUIItem;
        
        m_slotAnimator.SetTrigger(m_workOrderCompleteTrigger);
        m_timerDisplay.TimerSelected -= OnSlotSelected;
        m_timerDisplay.TimerSelected += OnSlotSelected;
    }

    /// <summary>
    /// Show the timer display
    /// </summary>
    private void ShowTimerDisplay()
    {
        m_timerDisplay.Activate(m_slotUIItem as TimerSlotUIDataItem);
        m_slotAnimator.SetTrigger(m_timerStateTrigger);

        m_timerDisplay.TimerSelected -= OnSlotSelected;
        m_timerDisplay.TimerSelected += OnSlotSelected;
    }


    /// <summary>
    /// Populate an unlockable slot on the timer
    /// </summary>
    private void ShowUnavailiableDisplay()
    {
        UnavailiableSlotUIDataItem unavailiableSlot = m_slotUIItem as UnavailiableSlotUIDataItem;

        // States other than these three set no trigger, but the display is still activated.
        if (unavailiableSlot.WorkOrderState == WorkOrderState.LOCKED)
        {
            m_slotAnimator.SetTrigger(m_levelIdleStateTrigger);
        }

        if (unavailiableSlot.WorkOrderState == WorkOrderState.UNLOCKABLE)
        {
            m_slotAnimator.SetTrigger(m_gemIdleStateTrigger);
        }

        if (unavailiableSlot.WorkOrderState == WorkOrderState.NONE)
        {
            m_slotAnimator.SetTrigger(m_emptyStateTrigger);
        }

        m_unavailiableDisplay.Activate(unavailiableSlot);

        // Forwards the event straight to this slot's subscribers. Re-subscribing only takes effect
        // for handlers attached to PurchaseSlotPressed at that moment.
        m_unavailiableDisplay.UnavailableSlotSelected -= PurchaseSlotPressed;
        m_unavailiableDisplay.UnavailableSlotSelected += PurchaseSlotPressed;
    }

    /// <summary>
    /// Fires on the update method when the slot is a timer type
    /// </summary>
    private void UpdateTimerDisplay(TimerSlotUIDataItem a_timerSlot)
    {
        m_timerDisplay.UpdateTimer(a_timerSlot);   
    }

    /// <summary>
    /// Displays no time remaining on the timmer
    /// </summary>
    private void ShowNoTimeLeftOnTimer()
    {
        m_timerDisplay.DisplayNoTimeLeft();
    }
}
