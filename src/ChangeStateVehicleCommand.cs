using PriraRen.Skeleton;

public class ChangeStateVehicleCommand : AbstractCommand
{
    private GameStateMachine m_gameStateMachine;

    public ChangeStateVehicleCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

    protected override void Execute(object[] a_data)
    {
        // a_data[0] must be a bool. True selects GAME_VEHICLE_ONCOMING, false selects
        // GAME_VEHICLE_PASSED_BY.
        bool isVehicleOncoming = (bool)a_data[0];

        m_gameStateMachine.ChangeState(
            isVehicleOncoming ? GameState.GAME_VEHICLE_ONCOMING : GameState.GAME_VEHICLE_PASSED_BY,
            false);
    }
}
