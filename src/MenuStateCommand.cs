/// <summary>
/// Returns to the menu after a run. It unpauses vehicles, pauses the run timer, resets gameplay
/// state and deactivates the camera's GameObject. It then asks listeners to check for a level-up,
/// refresh the wallet and lost-package UI, and turn ad audio back on.
/// </summary>
public class MenuStateCommand : AbstractCommand
{
	private VehicleManager m_vehicleManager;
	private RunTimer m_runTimer;
	private GamePlayManager m_gameplayManager;
	private CameraManager m_cameraManager;
	private TutorialManager m_tutorialManager;
    private DataConflictScreenLoader m_dataConfigScreenLoader;

    public MenuStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
		m_vehicleManager = m_dependancyContainer.Get<VehicleManager>();
		m_runTimer = m_dependancyContainer.Get<RunTimer>();
		m_gameplayManager = m_dependancyContainer.Get<GamePlayManager>();
		m_cameraManager = m_dependancyContainer.Get<CameraManager>();
		m_tutorialManager = m_dependancyContainer.Get<TutorialManager>();
        m_dataConfigScreenLoader = m_dependancyContainer.Get<DataConflictScreenLoader>();
    }

	protected override void Execute(object[] a_data)
	{
		m_vehicleManager.UnPause();
		m_runTimer.Pause();
		m_gameplayManager.Reset();
		// The camera is switched off through its GameObject, so the whole object and its
		// components become inactive, not only the camera manager.
		m_cameraManager.gameObject.SetActive(false);
		m_messageService.Send("CHECK_LEVEL_UP");
		m_messageService.Send("UPDATE_WALLET");
		m_messageService.Send("UPDATE_LOST_PACKAGE_UI");
		m_messageService.Send("AD_AUDIO_ACTIVE", true);
	}
}
