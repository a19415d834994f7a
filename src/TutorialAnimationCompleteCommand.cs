/*
 * Finishes the story-run tutorial step: the step is marked complete first, and only then is the
 * state machine moved to the work order selection menu.
 */
using PriraRen.Skeleton;

public class TutorialAnimationCompleteCommand : AbstractCommand
{
    private TutorialManager m_tutorialManager;
    private GameStateMachine m_gameStateMachine;

    public TutorialAnimationCompleteCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
            : base(a_targetMessage, a_dependancyContainer)
    {
        m_tutorialManager = a_dependancyContainer.Get<TutorialManager>();
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

    protected override void Execute(object[] a_data)
    {
        m_tutorialManager.SetComplete(TutorialStep.STORY_RUN);
        m_gameStateMachine.ChangeState(GameState.MENU_WORKORDER_SELECT);
    }
}
