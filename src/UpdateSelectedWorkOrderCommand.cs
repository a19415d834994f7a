
/// <summary>
/// Selects the slot given in the first argument. Only if SetSlotSelected returns true and the
/// slot's active request index is zero or more are the index and the slot sent to update the board
/// and its right panel.
/// </summary>
public class UpdateSelectedWorkOrderCommand : AbstractCommand
{
	OrderBoardManager m_orderBoardManager;

	public UpdateSelectedWorkOrderCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
		m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
	}

    protected override void Execute(object[] a_data)
    {
		ISlotable l_slot = (ISlotable)a_data[0];

		if ( m_orderBoardManager.SetSlotSelected( l_slot ) == false )
		{
			return;
		}

		int l_idx = m_orderBoardManager.GetActiveRequestIndex( l_slot );

		if(l_idx < 0)
		{
			return;
		}

		m_messageService.Send("UPDATE_ORDER_BOARD_SELECTED_SLOT", l_idx );
		m_messageService.Send("UPDATE_ORDER_BOARD_RIGHT_PANEL", l_slot);
	}
}
