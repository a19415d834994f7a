/// <summary>
/// Starts or resumes play: it shows the pause control, starts the run timer and reports the
/// gameplay screen to analytics.
/// </summary>
public class GamePlayStateCommand : AbstractCommand
{
	private RunTimer m_runTimer;

	public GamePlayStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_runTimer = m_dependancyContainer.Get<RunTimer>();
	}

	protected override void Execute(object[] a_data)
	{
		m_messageService.Send("SHOW_PAUSE");
		m_runTimer.Begin();
		AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.GAMEPLAY);
    }
}
