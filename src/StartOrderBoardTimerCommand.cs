
/// <summary>
/// Puts the order-board slot passed as the first message argument into its timer state, locating it
/// by its active request index. It then sends WORKORDER_SELECT_STATE with both flags false. The
/// argument must be an ISlotable, or the cast throws.
/// </summary>
public class StartOrderBoardTimerCommand : AbstractCommand
{
    private GameConfigService m_gameConfigService;
    private LocalisationData m_localisationData;
    private OrderBoardManager m_orderboardManager;

    public StartOrderBoardTimerCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_orderboardManager = a_dependancyContainer.Get<OrderBoardManager>();
    }

    protected override void Execute(object[] a_data)
    {
        ISlotable l_slot = (ISlotable)a_data[0];
        m_orderboardManager.SetSlotToTimer(m_orderboardManager.GetActiveRequestIndex(l_slot));
        m_messageService.Send("WORKORDER_SELECT_STATE", false, false);
	}
}
