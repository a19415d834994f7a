/*
 * Leaves the booster machine screen for the run. It refreshes the booster machine UI items through
 * BoosterManager, then moves the state machine to LOAD.
 */
using UnityEngine;

public class PressedGoPowerupCommand : AbstractCommand
{
    private GameStateMachine m_gameStateMachine;
    private BoosterManager m_boosterManager;

    public PressedGoPowerupCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
        m_boosterManager = a_dependancyContainer.Get<BoosterManager>();
    }

    protected override void Execute(object[] a_data)
    {
        m_boosterManager.UpdateBoosterMachineUIItems();
        m_gameStateMachine.ChangeState(GameState.LOAD, false);
    }
}
