/*
 * Trashes a work order. It reads the order in the given slot, logs a TRASH interaction for
 * analytics, and tells the UI to remove it by its position among active requests. It then removes
 * the order from the board and sends a regenerated slot list so the board redraws.
 */
using PriraRen.Skeleton;
using System.Collections.Generic;

public class DestroyWorkOrderCommand : AbstractCommand
{
    /// <summary>
    /// Fetched from the container in the constructor, hiding the inherited m_messageService. Every
    /// Send in this class uses this field.
    /// </summary>
    private MessageService m_messageService;
    private LocalisationData m_localisationData;
    private GamePlayerService m_gamePlayerService;
    private OrderBoardManager m_orderBoardManager;
    private StackManager m_stackManager;
    private GameBalanceService m_gameBalanceService;
    private LevelupRewardData m_levelupRewardData;
    private WorkOrderRepository m_workOrderRepository;
    private CosmeticsManager m_cosmeticsManager;

    public DestroyWorkOrderCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_messageService = a_dependancyContainer.Get<MessageService>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
        m_gameBalanceService = a_dependancyContainer.Get<GameBalanceService>();
        m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
        m_stackManager = a_dependancyContainer.Get<StackManager>();
        m_levelupRewardData = a_dependancyContainer.Get<LevelupRewardData>();
        m_workOrderRepository = m_dependancyContainer.Get<WorkOrderRepository>();
        m_cosmeticsManager = m_dependancyContainer.Get<CosmeticsManager>();
    }

    protected override void Execute(object[] a_data)
    {
        // a_data[0] is a slot index. That slot must hold a WorkOrderUIDataItem or the cast throws.
        int a_index = (int)a_data[0];
        WorkOrderUIDataItem workOrder = (WorkOrderUIDataItem)m_orderBoardManager.GetSlotItemByIndex(a_index);
        WorkOrderData workOrderData = m_workOrderRepository.GetOrderByID(workOrder.WorkOrderID);
        AnalyticsHelper.Instance.LogWorkOrderInteraction(workOrderData, m_cosmeticsManager, InteractionType.TRASH, workOrder.HasSpecialPackage);

        // The active request index is read before DestroyWorkOrder runs, while the order is still
        // on the board.
        int a_indexInList = m_orderBoardManager.GetActiveRequestIndex(workOrder);
        m_messageService.Send("DESTROY_WORK_ORDER", a_indexInList);
        m_orderBoardManager.DestroyWorkOrder(workOrder);

        // Generated after the removal, so the list reflects the emptied slot.
        List<ISlotable> orderBoardSlotItems = m_orderBoardManager.GenerateOrderBoardSlotItems(m_gamePlayerService.GetPlayerLevel(), m_stackManager, m_levelupRewardData, m_localisationData);
        m_messageService.Send("SHOW_WORKORDERS", orderBoardSlotItems, false, false);
    }
}
