/// <summary>
/// Handles a failed run. It resets the booster launcher, pauses the run timer and hides the HUD. It
/// then shows the game-over panel with the boosters used this run, the gem cost to save them and
/// whether the add-booster button applies. Last, it reports the fail screen to analytics.
/// </summary>
public class GameFailStateCommand : AbstractCommand
{
    private BoosterManager m_boosterManager;
	private GameBalanceService m_gameBalanceService;
	private RunTimer m_runTimer;
	private GameOverManager m_gameOverManager;
	private GameConfigService m_gameConfigService;
	private LocalisationData m_localisationData;
	private BoosterLauncher m_boosterLauncher;
	private GamePlayerService m_gamePlayerService;
	private LevelupRewardData m_levelupRewardData;

	public GameFailStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
        m_boosterManager = m_dependancyContainer.Get<BoosterManager>();
        m_runTimer = m_dependancyContainer.Get<RunTimer>();
		m_gameBalanceService = m_dependancyContainer.Get<GameBalanceService>();
		m_gameOverManager = m_dependancyContainer.Get<GameOverManager>();
		m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
		m_localisationData = m_dependancyContainer.Get<LocalisationData>();
		m_boosterLauncher = a_dependancyContainer.Get<BoosterLauncher>();
		m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
		m_levelupRewardData = a_dependancyContainer.Get<LevelupRewardData>();
    }

    protected override void Execute(object[] a_data)
	{
		m_boosterLauncher.Reset();
		ShowGameOverPanel();
	}

	private void ShowGameOverPanel()
	{
		m_runTimer.Pause();
		m_messageService.Send("HIDE_HUD_PANEL");
        var rewardedBoosterUiDataItems = m_boosterManager.GetRewardedBoostersUIItems(m_levelupRewardData);
        // The used-booster list is derived from the rewarded-booster list, which itself comes from
        // the level-up reward data.
        var usedBoostersUIItems = m_boosterManager.GetUsedBoosterUIItems(rewardedBoosterUiDataItems);
        var gemCost = m_gameBalanceService.Data.GemCostToSavePowerups;
		var playerLevel = m_gamePlayerService.GetPlayerLevel();
		// The add-booster button is offered only when the booster machine is available at the
		// player's current level.
		var showAddBoosterButton = m_levelupRewardData.IsBoosterMachineAvalable(playerLevel);
        m_messageService.Send("SHOW_GAME_OVER_PANEL", usedBoostersUIItems, gemCost, showAddBoosterButton);
		AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.FAIL);
	}
}
