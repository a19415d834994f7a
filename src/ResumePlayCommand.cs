/*
 * Resumes after a pause. It unpauses the booster launcher, then goes to TUTORIAL_LOAD if the retry
 * came from the tutorial, or to GAME_PLAY otherwise. RetryRunCommand makes the same choice when
 * its popup's No button is pressed.
 */
using UnityEngine;

public class ResumePlayCommand : AbstractCommand
{
    private TutorialManager m_tutorialManger;
    private GameStateMachine m_gameStateMachine;
    private BoosterLauncher m_boosterLauncher;

    public ResumePlayCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_tutorialManger = a_dependancyContainer.Get<TutorialManager>();
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
        m_boosterLauncher = a_dependancyContainer.Get<BoosterLauncher>();
    }

    protected override void Execute(object[] a_data)
    {
        m_boosterLauncher.SetPaused(false);
        GameState gameStateTarget = m_tutorialManger.IsRetryFromTutorial ? GameState.TUTORIAL_LOAD : GameState.GAME_PLAY;
        m_gameStateMachine.ChangeState(gameStateTarget, false);
    }
}
