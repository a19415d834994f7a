/*
 * Runs when the loading screen finishes opening and starts play. TUTORIAL_READY moves on to
 * TUTORIAL_START, and every other state goes to GAME_COUNTDOWN, which completes the ready states
 * set by the close command.
 */
using UnityEngine;

public class LoadingOpenFinishedCommand : AbstractCommand
{
    private GameStateMachine m_gameStateMachine;

    public LoadingOpenFinishedCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

    protected override void Execute(object[] a_data)
    {
        if (m_gameStateMachine.CurrentState == GameState.TUTORIAL_READY)
        {
            m_gameStateMachine.ChangeState(GameState.TUTORIAL_START, false);
        }
        else
        {
            m_gameStateMachine.ChangeState(GameState.GAME_COUNTDOWN, false);
        }
    }
}
