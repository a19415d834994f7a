/// <summary>
/// Wraps up a finished run. It pauses the run timer and copies lost-package, special-package and
/// delivered-count results from the stack and lost-package managers into GamePlayManager. It then
/// pays coins for the active work order, marks that work order complete, and adds the delivered
/// count to the player's saved total. The order matters because the delivered count is set first
/// and feeds both the coin reward and the saved total.
/// </summary>
public class GameCompleteStateCommand : AbstractCommand
{
    private RunTimer m_runTimer;
    private TutorialManager m_tutorialManager;
    private GamePlayManager m_gamePlayManager;
    private LostPackageManager m_lostBoxManager;
    private StackManager m_stackManager;
    private TransactionManager m_transactionManager;
    private BoosterManager m_boosterManager;
    private OrderBoardManager m_orderBoardManager;
    private LostPackageManager m_lostPackageManager;
    private GamePlayerService m_gamePlayerService;

    public GameCompleteStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_runTimer = m_dependancyContainer.Get<RunTimer>();
        m_tutorialManager = m_dependancyContainer.Get<TutorialManager>();
        m_gamePlayManager = m_dependancyContainer.Get<GamePlayManager>();
        m_lostBoxManager = m_dependancyContainer.Get<LostPackageManager>();
        m_stackManager = m_dependancyContainer.Get<StackManager>();
        m_boosterManager = m_dependancyContainer.Get<BoosterManager>();
        m_transactionManager = m_dependancyContainer.Get<TransactionManager>();
        m_orderBoardManager = m_dependancyContainer.Get<OrderBoardManager>();
        m_lostPackageManager = m_dependancyContainer.Get<LostPackageManager>();
        m_gamePlayerService = m_dependancyContainer.Get<GamePlayerService>();
    }

    protected override void Execute(object[] a_data)
    {
        m_tutorialManager.IsRetryFromTutorial = false;
		m_runTimer.Pause();
        m_gamePlayManager.IsLostPackageFound = m_lostBoxManager.HasLostBox();
        m_gamePlayManager.HasSpecialPackage = m_stackManager.HasSpecialPackage;
        m_gamePlayManager.IsSpecialPackageDelivered = m_stackManager.StillHasSpecialPackage();
        m_gamePlayManager.PackagesDeliveredAmount = m_stackManager.GetDeliveredPackageCount();
        m_gamePlayManager.CoinsEarnedAmount = ProcessGoldReward(m_gamePlayManager.PackagesDeliveredAmount);
        m_boosterManager.SetBoostersInactive();
        m_orderBoardManager.SetWorkOrderCompleteAfterGameFinished();
        // The work-order timer message is sent only once the player is above level 1.
        if(m_gamePlayerService.GetPlayerLevel() > 1)
            m_messageService.Send("SET_WORK_ORDER_TO_TIMER");

		ProcessPackages();

        bool toLevelZero = true;
		// The HUD animation message always receives true here.
		m_messageService.Send("SHOW_HIDE_HUD_ANIMATION", toLevelZero);
    }

    private void ProcessPackages()
    {
        m_lostPackageManager.ProcessDelivered();
        // The lifetime total grows by this run's count and is then stored through Save.
        m_gamePlayerService.Data.TotalPackagesDelivered += m_gamePlayManager.PackagesDeliveredAmount;
        m_gamePlayerService.Save();
    }

    private int ProcessGoldReward(int a_packageCount)
    {
        var activeWorkOrder = m_gamePlayManager.GetActiveWorkOrder();
        var workOrderReward = activeWorkOrder.CoinReward;
        var packageReward = activeWorkOrder.CoinTip;
        // The reward is the base work-order coins plus one tip per package. With CoinReward 100,
        // CoinTip 5 and 12 packages, 100 + 12 * 5 = 160 coins are credited through
        // PurchaseGoldItem and returned.
        var totalReward = workOrderReward + (a_packageCount * packageReward);
        m_transactionManager.PurchaseGoldItem(totalReward);
        return totalReward;
    }
}
