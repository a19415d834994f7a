/// <summary>
/// Opens the VIP screen. It reads where the request came from, works out whether the VIP pass is
/// owned and switches to the VIP state. It then sends messages that show the panel, set the top bar
/// and refresh the reward data.
/// </summary>
public class VipStateCommand : AbstractCommand {

	private bool m_vipOwned;

	private GameStateMachine m_gameStateMachine;
	private GameConfigService m_gameConfigService;

	private Origin m_origin;

	private bool m_originUpgradeScreen;

	public VipStateCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer) {

		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine> ();
		m_gameConfigService = ServiceLocator.GetService<GameConfigService>();

	}

	protected override void Execute (object[] a_data) {

		// a_data[0] must hold an Origin value; otherwise the unboxing cast throws.
		m_origin = (Origin)a_data [0];

		switch (m_origin) {

            case Origin.UPGRADES_SCREEN:
                m_originUpgradeScreen = true;
                break;

            // LOOT_BOX leaves m_originUpgradeScreen at whatever the previous Execute set.
            case Origin.LOOT_BOX:
				
				break;

			default:
				m_originUpgradeScreen = false;
				break;

		}

        // Ownership is cached: once it is true, it stays true for this command instance and the
        // lookup is skipped.
        if (!m_vipOwned) {
            
			string defaultItemID = m_gameConfigService.GameConfig.NonConsumables.VipPass.m_itemID;

            if (m_gameConfigService.GameItemConfig.IsItemOwned(defaultItemID)) {
                m_vipOwned = true;

            }
		
        }

		m_gameStateMachine.ChangeState (GameState.VIP, true);
		m_messageService.Send ("HIDE_OPEN_MENU_PANELS");
		m_messageService.Send ("SHOW_VIP_PANEL", m_vipOwned, m_originUpgradeScreen);
		m_messageService.Send ("SET_TOP_CONTAINER", SettingsBackState.BACK, ComponentState.ON, ComponentState.ON);
		m_messageService.Send ("UPDATE_VIP_REWARD_DATA");

	}

}
