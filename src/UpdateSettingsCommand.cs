/*
 * Fills the settings panel, but only while the game is in MENU_SETTINGS. It sends
 * SHOW_SETTINGS_PANEL with the Facebook button state and text, the Android button text and the
 * platform flag.
 */
using PriraRen.Skeleton;
using UnityEngine;
using Facebook.Unity;

public class UpdateSettingsCommand : AbstractCommand
{
    private SettingsManager m_settingsManager;
	private GameStateMachine m_gameStateMachine;
	private FacebookLogin m_facebookLogin;

    public UpdateSettingsCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
            : base(a_targetMessage, a_dependancyContainer)
    {
		//dependencies
        m_settingsManager = m_dependancyContainer.Get<SettingsManager>();
		m_gameStateMachine = m_dependancyContainer.Get<GameStateMachine>();
		m_facebookLogin = m_dependancyContainer.Get<FacebookLogin>();
	}

    protected override void Execute(object[] a_data)
    {
		if ( m_gameStateMachine.CurrentState == GameState.MENU_SETTINGS )
		{
			m_messageService.Send( "SHOW_SETTINGS_PANEL",
			GetFacebookButtonState(),
			GetFacebookButtonText(),
			m_settingsManager.AndroidButtonText(),
			m_settingsManager.IsAndroidPlatform()
			);
		}
	}

    /// <summary>
    /// True when the player is not logged in to Facebook, as the negation of GetFacebookLoggedIn.
    /// </summary>
    private bool GetFacebookButtonState()
    {
        return !m_facebookLogin.GetFacebookLoggedIn();
    }

    /// <summary>
    /// Returns the login component's label unchanged.
    /// </summary>
    public string GetFacebookButtonText()
    {
        return m_facebookLogin.GetButtonText();
    }
}
