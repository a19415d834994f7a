/*
 * Enters one of the two vehicle menus, chosen by the bool sent with the message.
 */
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
        // a_data[0] must be a bool. True selects MENU_VEHICLE_UPGRADE, false selects
        // MENU_VEHICLE_COSMETICS.
        bool isVehicleOncoming = (bool)a_data[0];

        // For example, sending false enters MENU_VEHICLE_COSMETICS. A missing or non-bool value
        // throws before any state change.
        m_gameStateMachine.ChangeState(
            isVehicleOncoming ? GameState.MENU_VEHICLE_UPGRADE : GameState.MENU_VEHICLE_COSMETICS,
            false);
    }
}
