/*
 * Returns to the work order board. It resets the booster launcher, hides all open panels, enters
 * MENU_WORKORDER_SELECT, unpauses the launcher, shows the ratings popup, and reports whether an
 * upgrade is ready.
 */
using PriraRen.Skeleton;

public class ChangeStateWorkBoardCommand : AbstractCommand
{
    private GameStateMachine m_gameStateMachine;
    private BoosterLauncher m_boosterLauncher;
    private UpgradeManager m_upgradeManager;
    private RatingsPopupManager m_ratingsPopupManager;

    public ChangeStateWorkBoardCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
        m_boosterLauncher = a_dependancyContainer.Get<BoosterLauncher>();
        m_upgradeManager = a_dependancyContainer.Get<UpgradeManager>();
        m_ratingsPopupManager = a_dependancyContainer.Get<RatingsPopupManager>();
    }

    protected override void Execute(object[] a_data)
    {
        // The launcher is reset before the state change and unpaused after it. Keep this order so
        // it is cleared before the board opens and running once it has.
        m_boosterLauncher.Reset();
        m_messageService.Send("HIDE_OPEN_MENU_PANELS");
        m_gameStateMachine.ChangeState(GameState.MENU_WORKORDER_SELECT, false);
        m_boosterLauncher.SetPaused(false);
        m_ratingsPopupManager.ShowRatingsPopup();
        // IsUpgradeReady is called with null, and its bool result becomes the payload of
        // CHECK_UPGRADE_NOTIFICATION.
        m_messageService.Send("CHECK_UPGRADE_NOTIFICATION", m_upgradeManager.IsUpgradeReady(null));
    }
}
