/*
 * Moves the game state machine to GAME_PAUSE when its message arrives, ignoring any data sent with
 * it. It passes false as ChangeState's second argument.
 */
using PriraRen.Skeleton;

public class ChangeStateGamePauseCommand : AbstractCommand
{
    private GameStateMachine m_gameStateMachine;

    public ChangeStateGamePauseCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

    protected override void Execute(object[] a_data)
    {
        m_gameStateMachine.ChangeState(GameState.GAME_PAUSE, false);
    }
}
