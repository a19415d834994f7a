/// <summary>
/// Game-over command that first topples the package stack and then brings the vehicle to a stop,
/// using managers fetched once at construction.
/// </summary>
public class StopCarAndTopplePackagesCommand : AbstractCommand {

	private StackManager m_stackManager;
	private VehicleManager m_vehicleManager;

	public StopCarAndTopplePackagesCommand (string a_targetMessage, DependencyContainer a_dependancyContainer) : base (a_targetMessage, a_dependancyContainer) {

		m_stackManager = a_dependancyContainer.Get<StackManager>();
		m_vehicleManager = a_dependancyContainer.Get<VehicleManager>();

	}

	protected override void Execute (object[] a_data) {

		m_stackManager.GameOverToppleStack();
		m_vehicleManager.BringCarToAStop ();

	}

}
