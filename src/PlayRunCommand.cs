/*
 * Starts a run from a work order slot. It looks up the slot's UI item, loads the full order by its
 * ID, makes it the active work order, logs a PLAY interaction and resets the rewarded-ad flag. It
 * then moves to the booster machine menu when the player's level has one, and straight to LOAD
 * otherwise.
 */
using UnityEngine;

public class PlayRunCommand : AbstractCommand
{
    private CosmeticsManager m_cosmeticsManager;
    private GameConfigService m_gameConfigService;
    private GameStateMachine m_gameStateMachine;
    private WorkOrderUIDataItem m_workOrderUiItem;
    private GamePlayManager m_gamePlayManager;
    private WorkOrderRepository m_workOrderRepository;
    private LevelupRewardData m_levelupRewardData;
    private GamePlayerService m_gamePlayerService;
    private OrderBoardManager m_orderBoardManager;

    public PlayRunCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_cosmeticsManager = m_dependancyContainer.Get<CosmeticsManager>();
        m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
        m_gameStateMachine = m_dependancyContainer.Get<GameStateMachine>();
        m_gamePlayManager = m_dependancyContainer.Get<GamePlayManager>();
        m_workOrderRepository = m_dependancyContainer.Get<WorkOrderRepository>();
        m_levelupRewardData = m_dependancyContainer.Get<LevelupRewardData>();
        m_gamePlayerService = m_dependancyContainer.Get<GamePlayerService>();
        m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
    }

    protected override void Execute(object[] a_data)
    {
        // a_data[0] is the slot index on the order board. The item in that slot must be a
        // WorkOrderUIDataItem, or the cast throws.
        int workOrderSlotIndex = (int)a_data[0];
        m_workOrderUiItem = (WorkOrderUIDataItem)m_orderBoardManager.GetSlotItemByIndex(workOrderSlotIndex);

        WorkOrderData orderData = m_workOrderRepository.GetOrderByID(m_workOrderUiItem.WorkOrderID);
        m_gamePlayManager.SetActiveWorkOrder(orderData);

        AnalyticsHelper.Instance.LogWorkOrderInteraction(orderData, m_cosmeticsManager, InteractionType.PLAY,m_workOrderUiItem.HasSpecialPackage);
        // Reset at the start of each run. RefreshRunWatchAdGameOverCommand sets it to true after
        // its advert completes.
        AnalyticsHelper.IsRewardedAdWatched = false;

        int playerLevel = m_gamePlayerService.GetPlayerLevel();
        // The booster machine depends only on the current player level, which is checked here at
        // run start.
        if (m_levelupRewardData.IsBoosterMachineAvalable(playerLevel))
        {
            m_gameStateMachine.ChangeState(GameState.MENU_BOOSTER_MACHINE, false);
        }
        else 
        {
            m_gameStateMachine.ChangeState(GameState.LOAD, false);
        }
    }
}
