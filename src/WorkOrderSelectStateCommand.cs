/*
 * Prepares and shows the order board. Execute runs a fixed sequence: it handles finished timers,
 * checks for a data conflict, and removes the order finished by the last run while the tutorial
 * step is open. It then tops up empty slots, fully above level 1 and under tutorial limits
 * otherwise. Only then does it build the slot list for the player's level, so new orders appear in
 * the same update. It finishes by sending the list, the top bar, the delete-button state and the
 * default selection.
 */
using System.Collections.Generic;

public class WorkOrderSelectStateCommand : AbstractCommand {

	private StackManager m_stackManager;

	private LocalisationData m_localisationData;

	private OrderBoardManager m_orderBoardManager;
	private BoosterTokenManager m_boosterTokenManager;
	private LevelupRewardData m_levelupRewardData;

	private GamePlayerService m_gamePlayerService;

	private TutorialManager m_tutorialManager;

	private DataConflictScreenLoader m_dataConflictScreenLoader;

	public WorkOrderSelectStateCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer) {

		m_boosterTokenManager = a_dependancyContainer.Get<BoosterTokenManager> ();
		m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager> ();
		m_stackManager = a_dependancyContainer.Get<StackManager> ();
		m_localisationData = a_dependancyContainer.Get<LocalisationData> ();
		m_levelupRewardData = a_dependancyContainer.Get<LevelupRewardData> ();

		m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();

		m_tutorialManager = a_dependancyContainer.Get<TutorialManager>();

		m_dataConflictScreenLoader = a_dependancyContainer.Get<DataConflictScreenLoader>();

	}

	protected override void Execute (object[] a_data) {
		
		// a_data must hold two bools, which are forwarded unchanged in SHOW_WORKORDERS.
		bool showWorkOrderInfo = (bool)a_data[0];
		bool warnInFlight = (bool)a_data[1];

		m_orderBoardManager.SetFinishedTimersToBeFinishedOnStartUp (m_levelupRewardData);

		m_dataConflictScreenLoader.CheckDataConflict();

		TrashTutorialWorkOrder ();


		if (m_gamePlayerService.GetPlayerLevel() > 1) {
			m_orderBoardManager.FillEmptySlotsWithWorkOrders(m_levelupRewardData, m_stackManager, false);
		} 
		else {
			CheckTutorialSlots();
		}

		List<ISlotable> availableOrders = m_orderBoardManager.GenerateOrderBoardSlotItems (
			m_gamePlayerService.GetPlayerLevel(),
			m_stackManager,
			m_levelupRewardData,
			m_localisationData
		);

		m_messageService.Send ("SHOW_WORKORDERS", availableOrders, showWorkOrderInfo, warnInFlight);
		m_messageService.Send ("SET_TOP_CONTAINER", SettingsBackState.SETTINGS, ComponentState.ON, ComponentState.ON);
		
        m_messageService.Send ("TOGGLE_DELETE_BUTTON", m_tutorialManager.IsComplete (TutorialStep.ORDER_SPECIAL_DELIVERY));
		SetDefaultSlotSelection ();

		AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.REQUESTS);

	}

	private void TrashTutorialWorkOrder () {

		// Once ORDER_SPECIAL_CLEARED is complete, this method does nothing. Above level 1 it marks
		// that step complete but still clears the order this one time.
		if (m_tutorialManager.IsComplete (TutorialStep.ORDER_SPECIAL_CLEARED)) {
			return;
		}

		if (m_gamePlayerService.GetPlayerLevel () > 1) {
			m_tutorialManager.SetComplete (TutorialStep.ORDER_SPECIAL_CLEARED);
		}

		int defaultSelectedIndex = 0;
		ISlotable orderCompleted = m_orderBoardManager.WorkOrderCompletedViaRun;

		if (orderCompleted != null) {
			
			defaultSelectedIndex = m_orderBoardManager.GetWorkOrderIndexById (orderCompleted.WorkOrderID);

			// The index is looked up before the order is destroyed and is reused for both the view
			// message and the slot data.
			m_messageService.Send ("DESTROY_WORK_ORDER", defaultSelectedIndex);

			m_orderBoardManager.DestroyWorkOrder (orderCompleted);
			// Cleared so that a later Execute does not destroy the same order again.
			m_orderBoardManager.WorkOrderCompletedViaRun = null;

			m_gamePlayerService.Data.SlotData [defaultSelectedIndex].ClearSpecialPackage ();
			m_gamePlayerService.Save ();

		}

	}

	private void CheckTutorialSlots () {

        int tutorialMaxPopulatedSlots = 2;

        // Fills only between the delivery tip and the special delivery steps, and only below two
        // populated slots: with 1 populated slot it fills, with 2 it does not.
        if (m_tutorialManager.IsComplete(TutorialStep.ORDER_DELIVERY_TIP) && !m_tutorialManager.IsComplete (TutorialStep.ORDER_SPECIAL_DELIVERY) && m_orderBoardManager.GetPopulatedSlotAmount () < tutorialMaxPopulatedSlots) {
			m_orderBoardManager.FillEmptySlotsWithWorkOrders (m_levelupRewardData, m_stackManager, true);
		}

	}

	private void SetDefaultSlotSelection () {

		int defaultSelectedIndex = m_orderBoardManager.GetDefaultSlotSelectionIndex ();
		// Sent after SHOW_WORKORDERS, so the selection refers to slots the view has already
		// received.
		ISlotable workOrder = m_orderBoardManager.GetSlotItemByIndex (defaultSelectedIndex);
		m_messageService.Send ("WORK_ORDER_SELECTED", workOrder);

	}

}
