/// <summary>
/// Pauses a run by stopping the run timer and the booster launcher. It then shows the pause panel,
/// telling it whether the run is a tutorial retry, and reports the pause screen to analytics.
/// </summary>
public class GamePauseStateCommand : AbstractCommand
{
    private RunTimer m_runTimer;
    private TutorialManager m_tutorialManager;
    private BoosterLauncher m_boosterLauncher;

    public GamePauseStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_runTimer = m_dependancyContainer.Get<RunTimer>();
        m_tutorialManager = m_dependancyContainer.Get<TutorialManager>();
        m_boosterLauncher = a_dependancyContainer.Get<BoosterLauncher>();
    }

    protected override void Execute(object[] a_data)
    {
        m_runTimer.Pause();
        m_boosterLauncher.SetPaused(true);
        m_messageService.Send("SHOW_PAUSE_PANEL", m_tutorialManager.IsRetryFromTutorial);
        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.PAUSE);
    }
}
