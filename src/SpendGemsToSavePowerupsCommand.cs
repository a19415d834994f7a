using PriraRen.Skeleton;

/// <summary>
/// Buys the booster save with gems, the alternative to watching the ad at game over.
/// </summary>
public class SpendGemsToSavePowerupsCommand : AbstractCommand
{
    private BoosterManager m_boosterManager;
    private GameConfigService m_gameConfigService;
    private GameStateMachine m_gameStateMachine;
    private GameBalanceService m_gameBalanceService;

    public SpendGemsToSavePowerupsCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
        m_boosterManager = a_dependancyContainer.Get<BoosterManager>();
        m_gameBalanceService = a_dependancyContainer.Get<GameBalanceService>();
    }

    protected override void Execute(object[] a_data)
    {
        // This count is passed with the insufficient-gems message; it is not the gem price, which
        // comes from the balance data.
        int l_numOfGemsNeeded = 1;

        // The gem cost is read from balance data on every run, so a change to the balance takes
        // effect without a rebuild.
        if (m_boosterManager.PurchaseSaveBoostersCurrency<GemConsumable>(m_gameConfigService, m_gameBalanceService.Data.GemCostToSavePowerups))
        {
            // Same exit sequence as the ad path, so both ways of saving boosters leave the game in
            // the same state.
            m_messageService.Send("HIDE_GAME_OVER_PANEL");

            // Go to game so that player doesnt stay on Game Over screen or in a bakground game state
            // where he may loose a delivery if packages are lost or have another one delayed as availability time has passed
            m_gameStateMachine.ChangeState(GameState.MENU_BOOSTER_MACHINE);

            // Track for returning and NEW users
            AnalyticsHelper.IsRewardedAdWatched = true;

            m_messageService.Send("AD_AUDIO_ACTIVE", true);           
        }
        else
        {
            // On failure the game-over panel stays open and the state is unchanged.
            m_messageService.Send("PLAYER_HAS_INSUFFICIENT_GEMS", l_numOfGemsNeeded);
        }
    }
}
