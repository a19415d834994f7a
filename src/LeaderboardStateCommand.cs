/*
 * Opens the leaderboard on a chosen tab, weekly by default. It closes open menu panels, shows a
 * loading status and starts loading the scores asynchronously. The loader reports back through
 * LoadingStatusHandler, which ignores results once the game has left the leaderboard state.
 * Otherwise each status becomes a status message, the score data on completion, or an error popup
 * whose Okay button returns to work-order selection.
 */
using PriraRen.Skeleton.Scores;
public class LeaderboardStateCommand : AbstractCommand
{
	private FacebookLogin m_facebookLogin;
	private LeaderboardScoresLoader m_leaderboardScoresLoader;
    private PopupConfiguration m_popupConfiguration;
    private LocalisationData m_localisationData;
    private GameStateMachine m_gameStateMachine;
    private LeaderboardTabs m_leaderboardTab;
    private DataConflictScreenLoader m_dataConflictScreenLoader;

    public LeaderboardStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_facebookLogin = m_dependancyContainer.Get<FacebookLogin>();
		m_leaderboardScoresLoader = m_dependancyContainer.Get<LeaderboardScoresLoader>();
        m_popupConfiguration = m_dependancyContainer.Get<PopupConfiguration>();
        m_localisationData = m_dependancyContainer.Get<LocalisationData>();
        m_gameStateMachine = m_dependancyContainer.Get<GameStateMachine>();
        m_dataConflictScreenLoader = a_dependancyContainer.Get<DataConflictScreenLoader>();
    }

	protected override void Execute(object[] data)
	{
		// data must have at least one entry; a null first entry selects the WEEKLY tab.
		m_leaderboardTab = data[0] != null ? (LeaderboardTabs) data[0] : LeaderboardTabs.WEEKLY;
		ShowLeaderboardData();
    }

	private void ShowLeaderboardData ()
	{
		m_messageService.Send("HIDE_OPEN_MENU_PANELS");
		m_messageService.Send("SET_TOP_CONTAINER", SettingsBackState.BACK, ComponentState.OFF, ComponentState.OFF);
		// The loading status is shown before Load is called, because the result arrives later
		// through the callback.
		m_messageService.Send("SHOW_LEADERBOARD_DATA_STATUS", LeaderboardStatusEnum.LOADING, m_leaderboardTab);
		m_leaderboardScoresLoader.Load(LoadingStatusHandler, m_leaderboardTab);
	}

	/// <summary>
	/// Called by the scores loader with the loaded data and a status; the tab reported is the one
	/// stored by Execute.
	/// </summary>
	private void LoadingStatusHandler (LeaderboardData leaderboardData, LeaderboardStatusEnum result)
    {
        //In case user clicked back button and went back to menu
        if (m_gameStateMachine.CurrentState != GameState.MENU_LEADERBOARD)
            return;
        
		switch (result)
		{
		    case LeaderboardStatusEnum.UNINITIALISED:
                m_messageService.Send("SHOW_LEADERBOARD_DATA_STATUS", LeaderboardStatusEnum.UNINITIALISED, m_leaderboardTab);
                break;
		    case LeaderboardStatusEnum.UNAVAILABLE:
		        m_messageService.Send("SHOW_LEADERBOARD_DATA_STATUS", LeaderboardStatusEnum.UNAVAILABLE, m_leaderboardTab);
		        ShowErrorPopup();
		        break;
		    // A failed score load is shown to the player the same way as UNAVAILABLE, with the
		    // error popup.
		    case LeaderboardStatusEnum.SCORE_FAILED:
		        m_messageService.Send("SHOW_LEADERBOARD_DATA_STATUS", LeaderboardStatusEnum.UNAVAILABLE, m_leaderboardTab);
		        ShowErrorPopup();
		        break;
		    case LeaderboardStatusEnum.LOADING:
                m_messageService.Send("SHOW_LEADERBOARD_DATA_STATUS", LeaderboardStatusEnum.LOADING, m_leaderboardTab);
                break;
            case LeaderboardStatusEnum.COMPLETE:
                m_messageService.Send("SHOW_LEADERBOARD_DATA_STATUS", LeaderboardStatusEnum.COMPLETE, m_leaderboardTab);
                m_messageService.Send("SHOW_LEADERBOARD_DATA", leaderboardData);
                break;
            // Any other status also falls back to UNAVAILABLE with the error popup.
            default:
                m_messageService.Send("SHOW_LEADERBOARD_DATA_STATUS", LeaderboardStatusEnum.UNAVAILABLE, m_leaderboardTab);
                ShowErrorPopup();
                break;
        }
    }

    private void ShowErrorPopup()
    {
	    m_popupConfiguration.AlertPopup(m_localisationData.LeaderboardsNotLoadingTitle, m_localisationData.LeaderboardsNotLoadingDescription, 
		    m_localisationData.PopupButtonOkay, OnOkayPopupHandler);
    }

    private void OnOkayPopupHandler()
    {
	    m_messageService.Send("HIDE_OPEN_MENU_PANELS");
	    // Okay moves the state machine to work-order selection, so any later loader callback
	    // returns early at the state check.
	    m_gameStateMachine.ChangeState(GameState.MENU_WORKORDER_SELECT, false);
    }
}
