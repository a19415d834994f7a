/*
 * Removes the work order that a run completed from the order board and clears its slot, then plays
 * the slot animation and saves player data. It does nothing when no order is marked as completed
 * by a run.
 */
using PriraRen.Skeleton;
using PriraRen.Skeleton.Analytics.Managers;

public class SetCompletedWorkorderToTimerCommand : AbstractCommand
{
	private OrderBoardManager m_orderBoardManager;
    private GamePlayerService m_gamePlayerService;

    public SetCompletedWorkorderToTimerCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_orderBoardManager = m_dependancyContainer.Get<OrderBoardManager>();
        m_gamePlayerService = m_dependancyContainer.Get<GamePlayerService>();
    }

    protected override void Execute(object[] a_data)
    {
        ISlotable l_completedWorkOrder = m_orderBoardManager.WorkOrderCompletedViaRun;

        if(l_completedWorkOrder == null)
		{
			return;
		}

        // The slot index is found before the order is destroyed, and the same index is then used
        // for the UI message and the slot data.
        int l_idx = m_orderBoardManager.GetWorkOrderIndexById(l_completedWorkOrder.WorkOrderID);
		m_messageService.Send("DESTROY_WORK_ORDER", l_idx);
		m_orderBoardManager.DestroyWorkOrder(l_completedWorkOrder);
		
		m_orderBoardManager.WorkOrderCompletedViaRun = null;
		m_gamePlayerService.Data.SlotData[l_idx].ClearSpecialPackage();
        m_messageService.Send("PLAY_SLOT_COMPLETED_ANIMATION");
        m_gamePlayerService.Save();
    }
}
