/// <summary>
/// Moves the game state machine to TUTORIAL_LOAD, passing false as the second ChangeState argument;
/// incoming data is ignored.
/// </summary>
public class TutorialStartStateCommand : AbstractCommand {

	private GameStateMachine m_gameStateMachine;

	public TutorialStartStateCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer) {

		m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();

	}

	protected override void Execute (object[] a_data) {

		m_gameStateMachine.ChangeState (GameState.TUTORIAL_LOAD, false);

	}

}
