/*
 * Shows either a work order or a timer detail view in the right panel, switching views with
 * animator triggers, and re-raises button presses from the two sub-displays. InitializeRightPanel
 * fills the matching sub-display and sets IsInitialised. UpdateRightPanel fills only the timer
 * display directly. The work order display is refilled from NewSlotUIItem when
 * MechAnimEvent_UpdateRightPanelWorkOrder runs, so that property must be set first. Disabling
 * rebinds the animator and clears IsInitialised.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A controller for the order board right panel class.
/// </summary>
public class OrderBoardRightPanelDisplay : MonoBehaviour
{
    /// <summary>
    /// Set true by InitializeRightPanel and false in OnDisable, so it reports whether the panel was
    /// set up since it was last enabled.
    /// </summary>
    public bool IsInitialised; 

    #region Properties
    /// <summary>
    /// Read by MechAnimEvent_UpdateRightPanelWorkOrder. A value that is not a WorkOrderUIDataItem
    /// reaches Populate as null, which stores null and returns.
    /// </summary>
    public ISlotable NewSlotUIItem
    {
        get { return m_slotWithNewWorkOrder; }
        set { m_slotWithNewWorkOrder = value; }
    }
    /// <summary>
    /// Replacing the animator here also changes the animator that OnDisable rebinds.
    /// </summary>
    public Animator RightPanelAnimator
    {
        get { return m_rightPanelAnimator; }
        set { m_rightPanelAnimator = value; }
    }
    #endregion

    #region Fields
    private ISlotable m_slotWithNewWorkOrder;
    #endregion

    #region SerializeFields
    [SerializeField]
    private WorkOrderRightPanelDisplay m_rightPanelWorkOrderDisplay;
    [SerializeField]
    private TimerRightPanelDisplay m_rightPanelTimerDisplay;
    [SerializeField] 
    private Animator m_rightPanelAnimator;
    [SerializeField] 
    private Button m_deleteButton;
    #endregion

    #region States
    private readonly int m_workOrderTrashedTrigger = Animator.StringToHash("Work Order Trashed");
    private readonly int m_deliveryCompleteTrigger = Animator.StringToHash("Delivery Complete");
    /// <summary>
    /// Hashes are computed once per instance. The strings must match trigger parameter names in the
    /// animator controller.
    /// </summary>
    private readonly int m_rightPanelWorkOrderTrigger = Animator.StringToHash("Work Order Selected");
    private readonly int m_rightPanelTimerTrigger = Animator.StringToHash("Timer Selected");
    #endregion

    #region Events
    public event Action<ISlotable> DestroyWorkOrderPressed;
    public event Action<ISlotable> WorkOrderPlayPressed;
    public event Action<ISlotable> SkipTimerGemsPressed;
    public event Action<ISlotable> SkipTimerAdvertPressed;
    #endregion

    #region MonoBehaviours
    private void OnEnable()
    {
        // These are added only here and removed in OnDisable, so each enable cycle holds one
        // subscription per handler.
        m_rightPanelWorkOrderDisplay.DestroyWorkOrderPressed += OnDestroyWorkOrderPressed;
        m_rightPanelWorkOrderDisplay.PlayPressed += OnWorkOrderPlayPressed;
        m_rightPanelTimerDisplay.SkipTimerGemsPressed += OnSkipTimerGemsPressed;
        m_rightPanelTimerDisplay.SkipTimerAdvertPressed += OnSkipTimerAdvertPressed;
    }

    private void OnDisable()
    {
        // Rebind returns the animator to its default state, so the next enable starts without the
        // previous view. Clearing IsInitialised marks that InitializeRightPanel is needed again.
        m_rightPanelAnimator.Rebind();
        IsInitialised = false;
        m_rightPanelWorkOrderDisplay.DestroyWorkOrderPressed -= OnDestroyWorkOrderPressed;
        m_rightPanelWorkOrderDisplay.PlayPressed -= OnWorkOrderPlayPressed;
        m_rightPanelTimerDisplay.SkipTimerGemsPressed -= OnSkipTimerGemsPressed;
        m_rightPanelTimerDisplay.SkipTimerAdvertPressed -= OnSkipTimerAdvertPressed;
    }
    #endregion

    /// <summary>
    /// Updates the content of the right panel display on the order board.
    /// Right panel can display a work order or a timer
    /// </summary>
    /// <param name="a_slotData">The UI item to get the display type from</param>
    public void UpdateRightPanel(ISlotable a_slotData)
    {
        // The two checks are independent. Null or any other item type changes nothing.
        if (a_slotData is WorkOrderUIDataItem)
        {
            // Resetting the opposite trigger drops a pending switch back to the other view. Work
            // order content is not filled here; it comes later from NewSlotUIItem.
            m_rightPanelAnimator.ResetTrigger(m_rightPanelTimerTrigger);
            m_rightPanelAnimator.SetTrigger(m_rightPanelWorkOrderTrigger);
        }

        if (a_slotData is TimerSlotUIDataItem)
        {
            m_rightPanelTimerDisplay.Populate(a_slotData as TimerSlotUIDataItem);
            m_rightPanelAnimator.ResetTrigger(m_rightPanelWorkOrderTrigger);
            m_rightPanelAnimator.SetTrigger(m_rightPanelTimerTrigger);
        }
    }

    /// <summary>
    /// Initializes the contents of right panel using its own animator and the type of ISlotable data it has been given
    /// </summary>
    public void InitializeRightPanel(ISlotable a_slotData)
    {
        IsInitialised = true;

        // Unlike UpdateRightPanel, the other view's trigger is not reset here.
        if (a_slotData is WorkOrderUIDataItem)
        {
            m_rightPanelWorkOrderDisplay.Populate(a_slotData as WorkOrderUIDataItem);
            m_rightPanelAnimator.SetTrigger(m_rightPanelWorkOrderTrigger);
        }

        if (a_slotData is TimerSlotUIDataItem)
        {
            m_rightPanelTimerDisplay.Populate(a_slotData as TimerSlotUIDataItem);
            m_rightPanelAnimator.SetTrigger(m_rightPanelTimerTrigger);
        }
    }

    public void MechAnimEvent_UpdateRightPanelWorkOrder()
    {
        // A NewSlotUIItem that is null or not a work order makes the cast yield null, and the
        // display keeps its old visuals.
        m_rightPanelWorkOrderDisplay.Populate(m_slotWithNewWorkOrder as WorkOrderUIDataItem);
    }

    public void DeleteButtonEnabled(bool isEnabled)
    {
        // Shows or hides the whole button object rather than toggling its interactability.
        m_deleteButton.gameObject.SetActive(isEnabled);
    }

    #region Utilities

    private void OnDestroyWorkOrderPressed(ISlotable a_item)
    {
        DestroyWorkOrderPressed?.Invoke(a_item);
    }

    private void OnWorkOrderPlayPressed(ISlotable a_slot)
    {
        // The work order ID is logged only when a subscriber exists, after it has been invoked.
        if (WorkOrderPlayPressed != null)
        {
            WorkOrderPlayPressed.Invoke(a_slot);
            Debug.Log("Loading Work Order ID: " + a_slot.WorkOrderID);
        }
    }

    private void OnSkipTimerGemsPressed(ISlotable a_item)
    {
        // Forwards the timer item from the timer sub-display unchanged.
        SkipTimerGemsPressed?.Invoke(a_item);
    }

    private void OnSkipTimerAdvertPressed(ISlotable a_item)
    {
        SkipTimerAdvertPressed?.Invoke(a_item);
    }

    #endregion
}
