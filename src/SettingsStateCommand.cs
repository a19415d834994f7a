/// <summary>
/// Opens the settings screen. It hides any open menu panels, sets the top bar to a back button with
/// both other components off, refreshes the settings panel and reports the screen to analytics. The
/// panel message is sent only while the state machine is in MENU_SETTINGS. In it, the login button
/// is enabled when the player is not logged in, and its text comes from the login component.
/// </summary>
public class SettingsStateCommand : AbstractCommand {

	private GameStateMachine m_gameStateMachine;
	private SettingsManager m_settingsManager;
	private FacebookLogin m_facebookLogin;

	public SettingsStateCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer) {

		m_gameStateMachine = m_dependancyContainer.Get<GameStateMachine> ();
		m_settingsManager = m_dependancyContainer.Get<SettingsManager> ();
		m_facebookLogin = m_dependancyContainer.Get<FacebookLogin> ();

	}

	protected override void Execute (object[] a_data) {

		m_messageService.Send ("HIDE_OPEN_MENU_PANELS");
		m_messageService.Send ("SET_TOP_CONTAINER", SettingsBackState.BACK, ComponentState.OFF, ComponentState.OFF);
		UpdateSettingsPanel ();

		AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.SETTINGS);

	}

	private void UpdateSettingsPanel () {

		if (m_gameStateMachine.CurrentState == GameState.MENU_SETTINGS) {
			m_messageService.Send ("SHOW_SETTINGS_PANEL", GetFacebookButtonState (), GetFacebookButtonText (), m_settingsManager.AndroidButtonText (), m_settingsManager.IsAndroidPlatform ());
		}

	}

	private bool GetFacebookButtonState () {

		return !m_facebookLogin.GetFacebookLoggedIn ();

	}

	public string GetFacebookButtonText () {

		return m_facebookLogin.GetButtonText ();

	}

}
