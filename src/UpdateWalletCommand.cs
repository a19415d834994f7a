
/// <summary>
/// Pushes current values to the wallet display in three messages: UPDATE_XP carries the player
/// level, UPDATE_GOLD the number of gold consumables owned, and UPDATE_GEMS the number of gems
/// owned. The message arguments are not read.
/// </summary>
public class UpdateWalletCommand : AbstractCommand
{
    private GameConfigService m_gameConfigService;
    private GamePlayerService m_gamePlayerService;


    public UpdateWalletCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
        m_gamePlayerService = m_dependancyContainer.Get<GamePlayerService>();

    }

    protected override void Execute(object[] a_data)
    {
		m_messageService.Send( "UPDATE_XP", m_gamePlayerService.Data.PlayerLevel );
		m_messageService.Send("UPDATE_GOLD", m_gameConfigService.GameItemConfig.GetNumConsumableOwned<GoldConsumable>());
		m_messageService.Send("UPDATE_GEMS", m_gameConfigService.GameItemConfig.GetNumConsumableOwned<GemConsumable>());
	}
}
