/*
 * Launches a booster during a run. For the sent BoosterType, it spends one owned consumable of the
 * matching item type and tells the booster manager whether that succeeded. On success it activates
 * the launcher and starts the button fill for the duration the launcher returns.
 */
using PriraRen.Skeleton;

public class LaunchBoosterCommand : AbstractCommand
{
    private BoosterManager m_boosterManager;
    private BoosterLauncher m_boosterLauncher;
    private GameConfigService m_gameConfigService;
    /// <summary>
    /// Fetched from the container in the constructor, hiding the inherited m_messageService. The
    /// Send below uses this field.
    /// </summary>
    private MessageService m_messageService;
    private TransactionManager m_transactionManager;

    public LaunchBoosterCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
	{
        m_boosterManager = m_dependancyContainer.Get<BoosterManager>();
        m_boosterLauncher = m_dependancyContainer.Get<BoosterLauncher>();
        m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
        m_messageService = m_dependancyContainer.Get<MessageService>();
        m_transactionManager = m_dependancyContainer.Get<TransactionManager>();
    }

	protected override void Execute(object[] a_data)
	{		
        BoosterType l_boosterType = (BoosterType)a_data[0];
        bool l_isItemUsed = false;

        // Each case pairs a BoosterType with its consumable item type. A type not listed falls to
        // default, spends nothing and activates nothing.
        switch (l_boosterType)
        {
            case BoosterType.BALLOON_STACK:
                l_isItemUsed = ConsumeBooster<BalloonStackConsumable>();
                // SetBoosterActive also receives false when no consumable was owned.
                m_boosterManager.SetBoosterActive(BoosterType.BALLOON_STACK, l_isItemUsed);
                break;
            case BoosterType.JUMP_GLIDE:
                l_isItemUsed = ConsumeBooster<JumpGlideConsumable>();
                m_boosterManager.SetBoosterActive(BoosterType.JUMP_GLIDE, l_isItemUsed);
                break;
            case BoosterType.MONSTER_MINI:
                l_isItemUsed = ConsumeBooster<MonsterMiniConsumable>();
                m_boosterManager.SetBoosterActive(BoosterType.MONSTER_MINI, l_isItemUsed);
                break;
            case BoosterType.TURBO_BOOST:
                l_isItemUsed = ConsumeBooster<TurboBoostConsumable>();
                m_boosterManager.SetBoosterActive(BoosterType.TURBO_BOOST, l_isItemUsed);
                break;
            case BoosterType.STACK_FREEZE:
                l_isItemUsed = ConsumeBooster<StackFreezeConsumable>();
                m_boosterManager.SetBoosterActive(BoosterType.STACK_FREEZE, l_isItemUsed);
                break;
            default:
                break;
        }

        if (l_isItemUsed)
        {
            // The float returned by Activate is passed on as the fill duration, so the button fill
            // matches what the launcher reports.
            float boosterDuration = m_boosterLauncher.Activate(l_boosterType);
            m_messageService.Send("START_BOOSTER_BUTTON_FILL", boosterDuration, l_boosterType);
        }
    }

    /// <summary>
    /// Reads the owned count of T first; at zero or below it spends nothing and returns false.
    /// Otherwise it spends exactly one through the transaction manager with origin LAUNCH_BOOSTER.
    /// For example, three owned leaves two.
    /// </summary>
    private bool ConsumeBooster<T>() where T: GCConsumableGameItem
    {
        int numberOfBoostersAvailable = m_gameConfigService.GameItemConfig.GetNumConsumableOwned<T>();
        if (numberOfBoostersAvailable <= 0) 
        {
            return false;
        }
        m_transactionManager.SpendAmountOfItem<T>(1, Origin.LAUNCH_BOOSTER, true);
        return true;
    }
}
