
/// <summary>
/// Reacts to the work-order timer of an order-board slot finishing. If the manager reports that the
/// timer has not finished, nothing more happens. When the work-order selection screen is open, the
/// slot items are regenerated and shown and the finish animation plays. If the finished slot is the
/// active one, the right panel and the selection are refreshed too. Finally, if the selected slot
/// no longer has an active request, the slot at the index read earlier is selected again.
/// </summary>
public class WorkOrderTimerFinishedCommand : AbstractCommand
{
	private GameConfigService m_gameConfigService;
	private OrderBoardManager m_orderBoardManager;
    private LocalisationData m_localisationData;
    private StackManager m_stackManager;
    private GameStateMachine m_gameStateMachine;
    private LevelupRewardData m_levelupRewardData;
	private GamePlayerService m_gamePlayerService;

	public WorkOrderTimerFinishedCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
		m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_stackManager = a_dependancyContainer.Get<StackManager>();
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
        m_levelupRewardData = a_dependancyContainer.Get<LevelupRewardData>();
        m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
    }

	protected override void Execute(object[] a_data)
	{
		var orderBoardSlotIndex = (int) a_data[0];
        // Read before FinishedWorkOrderTimer so that the later checks use the index as it was
        // before the timer was processed.
        var activeWorkOrderIndex = m_orderBoardManager.GetActiveRequestIndex(m_orderBoardManager.SelectedOrderBoardSlot);
		var hasFinishWorkOrderTimer = m_orderBoardManager.FinishedWorkOrderTimer(orderBoardSlotIndex, m_levelupRewardData, m_stackManager);
		if (!hasFinishWorkOrderTimer)
		{
			return;
		}

        if (m_gameStateMachine.CurrentState == GameState.MENU_WORKORDER_SELECT)
        {
            var playerLevel = m_gamePlayerService.GetPlayerLevel();
            var slotItemsModel = m_orderBoardManager.GenerateOrderBoardSlotItems(playerLevel, m_stackManager, m_levelupRewardData, m_localisationData);

            var activeWorkOrderBoardSlot = activeWorkOrderIndex == orderBoardSlotIndex;
            m_messageService.Send("SHOW_WORKORDERS", slotItemsModel, false, false);
            m_messageService.Send("FINISHED_ORDER_BOARD_TIMER_ANIMATION", orderBoardSlotIndex, activeWorkOrderBoardSlot);

            if (activeWorkOrderBoardSlot)
            {
                var selectedSlotItem = m_orderBoardManager.GetSlotItemByIndex(activeWorkOrderIndex);
                m_messageService.Send("UPDATE_ORDER_BOARD_RIGHT_PANEL", selectedSlotItem);

                var activeSlotItem = m_orderBoardManager.GetSlotItemByIndex(activeWorkOrderIndex);
                m_messageService.Send("WORK_ORDER_SELECTED", activeSlotItem);
            }
        }
        
        // A negative index means the selected slot has no active request.
        if (m_orderBoardManager.GetActiveRequestIndex(m_orderBoardManager.SelectedOrderBoardSlot) < 0)
        {
            var slotItem = m_orderBoardManager.GetSlotItemByIndex(activeWorkOrderIndex);
            m_orderBoardManager.SetSlotSelected(slotItem);
        }
	}
}
