/*
 * Finishes an order board slot's timer, either by paying gems or directly, depending on the bool
 * in a_data[0]. In every case it then re-selects the slot so its panel shows the new state.
 */
using PriraRen.Skeleton;

public class FinishOrderBoardSlotTimerCommand : AbstractCommand
{
    private GameConfigService m_gameConfigService;
    private GameBalanceService m_gameBalanceService;
    private OrderBoardManager m_orderBoardManager;
    private LocalisationData m_localisationData;
    private StackManager m_stackManager;

    public FinishOrderBoardSlotTimerCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
        m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_stackManager = a_dependancyContainer.Get<StackManager>();
        m_gameBalanceService = a_dependancyContainer.Get<GameBalanceService>();
    }

    protected override void Execute(object[] a_data)
    {
        bool useGems = (bool)a_data[0];
        int slotIndex = (int)a_data[1];
        // A fixed payload for the insufficient gems message; no shortfall is computed here.
        int softCurrency = 1;

        ISlotable workOrder = m_orderBoardManager.GetSlotItemByIndex(slotIndex);

        if (useGems)
        {
            // If the gem skip returns false, the player is told gems are short and no finish
            // message is sent. On true, the finish message carries the order's active request
            // index and the wallet is refreshed.
            if (!m_orderBoardManager.SkipWorkOrderTimerWithGems(workOrder, m_gameConfigService, m_gameBalanceService.Data))
            {
                m_messageService.Send("PLAYER_HAS_INSUFFICIENT_GEMS", softCurrency);
            }
            else
            {
                m_messageService.Send("ON_WORK_ORDER_TIMER_FINISHED", m_orderBoardManager.GetActiveRequestIndex(workOrder));
                m_messageService.Send("UPDATE_WALLET");
            }
        }
        else
        {
            // Without gems the raw slot index is sent, whereas the gem path converts it to the
            // active request index.
            m_messageService.Send("ON_WORK_ORDER_TIMER_FINISHED", slotIndex);
        }

        // Sent in every branch, including a failed gem payment.
        m_messageService.Send("WORK_ORDER_SELECTED", m_orderBoardManager.GetSlotItemByIndex(slotIndex));
    }
}
