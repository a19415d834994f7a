/*
 * Prepares the start of a run. The run timer gets the current time limit and is reset, and the
 * active boosters are shown in the HUD. The booster machine and top bar are hidden, and the HUD
 * panel receives the run timer, countdown timer, booster manager and engine sound before the
 * countdown begins.
 */
using System.Collections.Generic;

public class GameCountdownStateCommand : AbstractCommand
{
	private BoosterManager m_boosterManager;
	private RunTimer m_runTimer;
	private CountdownTimer m_countdownTimer;
	private GameConfigService m_gameConfigService;
	private EngineRpmSound m_engineRpmSound;
    private GamePlayManager m_gamePlayManager;
    private TransactionManager m_transactionManager;
	private List<BoosterUIDataItem> m_activeBoosters;
	private float m_extraTime;

	public GameCountdownStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
		m_boosterManager = m_dependancyContainer.Get<BoosterManager>();
		m_runTimer = m_dependancyContainer.Get<RunTimer>();
		m_countdownTimer = m_dependancyContainer.Get<CountdownTimer>();
		m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
		m_engineRpmSound = m_dependancyContainer.Get<EngineRpmSound>();
        m_gamePlayManager = m_dependancyContainer.Get<GamePlayManager>();
        m_transactionManager = m_dependancyContainer.Get<TransactionManager>();
    }

	protected override void Execute(object[] a_data)
	{
		SetRunTimer();
		m_activeBoosters = m_boosterManager.GetActiveBoosterUIItems();

		m_messageService.Send("SHOW_HUD_BOOSTERS", m_activeBoosters);
		m_messageService.Send("HIDE_BOOSTER_MACHINE_PANEL");
        m_messageService.Send("HIDE_TOP_CONTAINER");
		m_messageService.Send("SHOW_HUD_PANEL", m_runTimer, m_countdownTimer, m_boosterManager, m_engineRpmSound);
		// The countdown starts last, after the HUD panel has been given the timers it displays.
		m_countdownTimer.Begin();
	}

	private void SetRunTimer()
	{
		// The duration is read from GamePlayManager on every entry and is assigned before Reset is
		// called.
		m_runTimer.DurationSeconds = m_gamePlayManager.GetTimeLimit();
		m_runTimer.Reset();
	}
}
