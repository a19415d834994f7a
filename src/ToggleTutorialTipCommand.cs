
/// <summary>
/// Shows or hides the level-up tutorial tip, but only while the game is in MENU_VEHICLE_UPGRADE; in
/// any other state the message is ignored. The tip is shown only when three things hold: the first
/// argument is true, the player is at level 1 (m_firstLevel), and the upgrade reward for the next
/// level is ready. Otherwise every tip is hidden. For example, at level 1 with the level-2 upgrade
/// ready and the flag true, ShowLevelUpTip runs; at level 2, HideTips runs.
/// </summary>
public class ToggleTutorialTipCommand : AbstractCommand
{
    private readonly TutorialManager m_tutorialManager;
    private readonly GameStateMachine m_gameStateMachine;
	
	const int m_firstLevel = 1;

	private GamePlayerService m_gamePlayerService;
	private LevelupRewardData m_levelupRewardData;
	private UpgradeManager m_upgradeManager;

	public ToggleTutorialTipCommand(string a_targetMessage, DependencyContainer a_dependancyContainer ) : base(a_targetMessage, a_dependancyContainer)
	{
		m_tutorialManager = a_dependancyContainer.Get<TutorialManager>();
		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
		m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>(); 
		m_levelupRewardData = a_dependancyContainer.Get<LevelupRewardData>(); 
		m_upgradeManager = a_dependancyContainer.Get<UpgradeManager>(); 
	}

	protected override void Execute(object[] a_data)
	{
		if (m_gameStateMachine.CurrentState == GameState.MENU_VEHICLE_UPGRADE)
		{
			// for now, we will just need to show the one tip 
			
			var l_enabled = (bool) a_data[ 0 ];

			// don't display if can't afford upgrade
			int l_nextLevel = m_gamePlayerService.Data.PlayerLevel + 1;
			AbstractLevelReward l_level = m_levelupRewardData.GetLevelReward(l_nextLevel);
			var l_upgradeIsReady =  m_upgradeManager.IsUpgradeReady(l_level);
			
			// don't display if not in before level 2
			var m_levelUpTreatmentWindow = m_gamePlayerService.Data.PlayerLevel == m_firstLevel;
			
			var l_canShow = m_levelUpTreatmentWindow && l_upgradeIsReady;

			if (l_enabled && l_canShow)
			{
				m_tutorialManager.ShowLevelUpTip();	
			}
			else
			{
				m_tutorialManager.HideTips();
			}
		}
	}
}
