/*
 * Moves the game state machine to MENU_LEADERBOARD when its message arrives. Any data sent is
 * ignored, and false is passed as ChangeState's second argument.
 */
using PriraRen.Skeleton;

public class ChangeStateMenuLeaderboardCommand : AbstractCommand
{
    private GameStateMachine m_gameStateMachine;

    public ChangeStateMenuLeaderboardCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

    protected override void Execute(object[] a_data)
    {
        m_gameStateMachine.ChangeState(GameState.MENU_LEADERBOARD, false);
    }
}
