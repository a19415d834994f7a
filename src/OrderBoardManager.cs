using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Keeps the order board: the player's slot data (a work order, a timer or empty per slot), the
/// slot UI items last built from it and the selected slot.
/// </summary>
public class OrderBoardManager : MonoBehaviour
{
    #region Member Variables

    [SerializeField] private OrderBoardUIItemBuilder m_orderBoardUIItemBuilder;
    [SerializeField] private WorkOrderRepository m_workOrderRepository;
    [SerializeField] private WorkOrderUILibrary m_workOrderUILibrary;
    [SerializeField] private CharacterData m_characterData;

    private GamePlayerService m_gamePlayerService;
    private GameBalanceService m_gameBalanceService;
    private GameConfigService m_gameConfigService;
    private OrderBoardTimerLogic m_timerLogic = new OrderBoardTimerLogic();

    private List<ISlotable> m_slotItems = new List<ISlotable>();

    #endregion

    #region Properties

    /// <summary>
    /// The board item of the order the last run delivered; null when none is waiting to be cleared.
    /// </summary>
    public ISlotable WorkOrderCompletedViaRun { get; set; }

    public ISlotable SelectedOrderBoardSlot { get; private set; }

    #endregion

    #region Unity Methods

    private void Awake()
    {
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_timerLogic.SetServices(m_gamePlayerService, m_gameBalanceService, m_gameConfigService);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Builds one UI item per slot from the slot data and keeps them for the index lookups.
    /// </summary>
    public List<ISlotable> GenerateOrderBoardSlotItems(int a_playerLevel, StackManager a_stackManager, LevelupRewardData a_levelupRewardData, LocalisationData a_localisationData)
    {
        GetSlotData();
        m_slotItems = m_orderBoardUIItemBuilder.GetOrderBoardSlotUiItems(m_workOrderRepository.GetAllOrders(), a_stackManager, a_localisationData, m_workOrderUILibrary, m_characterData, a_levelupRewardData, WorkOrderCompletedViaRun);
        return m_slotItems;
    }

    /// <summary>
    /// Null when the index is outside the board.
    /// </summary>
    public ISlotable GetSlotItemByIndex(int a_index)
    {
        if (a_index < 0 || a_index >= m_slotItems.Count)
        {
            return null;
        }

        return m_slotItems[a_index];
    }

    /// <summary>
    /// The slot index of an item of the last built board, or -1 when it is not on it.
    /// </summary>
    public int GetActiveRequestIndex(ISlotable a_slot)
    {
        return m_slotItems.IndexOf(a_slot);
    }

    /// <summary>
    /// The slot holding the order, or -1 when it is not on the board.
    /// </summary>
    public int GetWorkOrderIndexById(string a_workOrderId)
    {
        List<PlayerSlotData> temp_slotData = GetSlotData();

        for (int i = 0; i < temp_slotData.Count; i++)
        {
            if (temp_slotData[i].IsWorkOrder() && temp_slotData[i].WorkOrderId == a_workOrderId)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// The number of slots holding a work order.
    /// </summary>
    public int GetPopulatedSlotAmount()
    {
        int temp_count = 0;

        foreach (PlayerSlotData temp_slot in GetSlotData())
        {
            if (temp_slot.IsWorkOrder())
            {
                temp_count++;
            }
        }

        return temp_count;
    }

    /// <summary>
    /// The first slot holding an order or a timer, else 0.
    /// </summary>
    public int GetDefaultSlotSelectionIndex()
    {
        for (int i = 0; i < m_slotItems.Count; i++)
        {
            if (m_slotItems[i] is WorkOrderUIDataItem || m_slotItems[i] is TimerSlotUIDataItem)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Puts an order for the player's level into every empty open slot, or into one slot with a
    /// special package in the tutorial; then saves.
    /// </summary>
    public void FillEmptySlotsWithWorkOrders(LevelupRewardData a_levelupRewardData, StackManager a_stackManager, bool a_isTutorial)
    {
        List<PlayerSlotData> temp_slotData = GetSlotData();

        for (int i = 0; i < GameConstants.ORDER_BOARD_SLOTS; i++)
        {
            if (temp_slotData[i].IsEmpty() && IsSlotOpen(i, a_levelupRewardData)
                && SetNewWorkOrder(i, a_levelupRewardData, a_stackManager, a_isTutorial) && a_isTutorial)
            {
                break;
            }
        }

        m_gamePlayerService.Save();
    }

    /// <summary>
    /// Timers that ran out while the board was away are emptied, so the next fill gives them new
    /// orders.
    /// </summary>
    public void SetFinishedTimersToBeFinishedOnStartUp(LevelupRewardData a_levelupRewardData)
    {
        List<PlayerSlotData> temp_slotData = GetSlotData();

        foreach (int temp_index in m_timerLogic.GetFinishedTimers(DateTime.UtcNow))
        {
            temp_slotData[temp_index].SetUnavailable();
        }

        m_gamePlayerService.Save();
    }

    /// <summary>
    /// False for no item or a slot that cannot be chosen (locked or empty).
    /// </summary>
    public bool SetSlotSelected(ISlotable a_slot)
    {
        if (a_slot == null || a_slot is UnavailiableSlotUIDataItem)
        {
            return false;
        }

        SelectedOrderBoardSlot = a_slot;
        return true;
    }

    /// <summary>
    /// The selected slot is the one the run was played from.
    /// </summary>
    public void SetWorkOrderCompleteAfterGameFinished()
    {
        WorkOrderCompletedViaRun = SelectedOrderBoardSlot;
    }

    /// <summary>
    /// Empties the order's slot and saves. The order a run delivered goes onto its slot's timer
    /// instead, above level 1.
    /// </summary>
    public void DestroyWorkOrder(ISlotable a_workOrder)
    {
        PlayerSlotData temp_slot = GetSlotData()[GetWorkOrderIndexById(a_workOrder.WorkOrderID)];

        if (a_workOrder == WorkOrderCompletedViaRun && m_gamePlayerService.GetPlayerLevel() > 1)
        {
            temp_slot.SetTimer(DateTime.UtcNow.ToFileTimeUtc());
        }
        else
        {
            temp_slot.SetUnavailable();
        }

        m_gamePlayerService.Save();
    }

    /// <summary>
    /// Starts the slot's timer now and saves.
    /// </summary>
    public void SetSlotToTimer(int a_slotIndex)
    {
        GetSlotData()[a_slotIndex].SetTimer(DateTime.UtcNow.ToFileTimeUtc());
        m_gamePlayerService.Save();
    }

    /// <summary>
    /// Gives a timer slot a new order and saves; false when the slot holds no timer. The time is
    /// not checked, so a skip can finish a running timer.
    /// </summary>
    public bool FinishedWorkOrderTimer(int a_slotIndex, LevelupRewardData a_levelupRewardData, StackManager a_stackManager)
    {
        PlayerSlotData temp_slot = GetSlotData()[a_slotIndex];

        if (!temp_slot.IsTimer())
        {
            return false;
        }

        temp_slot.SetUnavailable();
        SetNewWorkOrder(a_slotIndex, a_levelupRewardData, a_stackManager, false);
        m_gamePlayerService.Save();
        return true;
    }

    /// <summary>
    /// Ends every running timer; those slots are filled on the next visit to the board.
    /// </summary>
    public void ResetActiveTimers()
    {
        foreach (PlayerSlotData temp_slot in GetSlotData())
        {
            if (temp_slot.IsTimer())
            {
                temp_slot.SetUnavailable();
            }
        }

        m_gamePlayerService.Save();
    }

    public List<int> GetFinishedTimers(DateTime a_now)
    {
        GetSlotData();
        return m_timerLogic.GetFinishedTimers(a_now);
    }

    public List<TimerSlotUIDataItem> UpdateTimerSlotItems(DateTime a_now)
    {
        GetSlotData();
        return m_timerLogic.ComposeUiDataItem(a_now);
    }

    /// <summary>
    /// Spends GemCostToSkipTimer gems for a timer slot; false when the slot is no timer or the gems
    /// are short. The caller then finishes the timer.
    /// </summary>
    public bool SkipWorkOrderTimerWithGems(ISlotable a_slot, GameConfigService a_gameConfigService, GameBalanceData a_gameBalanceData)
    {
        return a_slot is TimerSlotUIDataItem && a_gameConfigService.GameItemConfig.SpendAmountOfItem<GemConsumable>(a_gameBalanceData.GemCostToSkipTimer);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// A save without slots gets ORDER_BOARD_SLOTS empty ones.
    /// </summary>
    private List<PlayerSlotData> GetSlotData()
    {
        GamePlayerData temp_data = m_gamePlayerService.Data;

        if (temp_data.SlotData == null)
        {
            temp_data.SlotData = new List<PlayerSlotData>();
        }

        while (temp_data.SlotData.Count < GameConstants.ORDER_BOARD_SLOTS)
        {
            temp_data.SlotData.Add(new PlayerSlotData());
        }

        return temp_data.SlotData;
    }

    /// <summary>
    /// A slot is open once the player reaches its level or has bought it.
    /// </summary>
    private bool IsSlotOpen(int a_slotIndex, LevelupRewardData a_levelupRewardData)
    {
        List<OrderBoardSlotNonConsumable> temp_slotItems = m_gameConfigService.GameItemConfig.GetShopItems<OrderBoardSlotNonConsumable>(m_gameConfigService.GameConfig.OrderBoardSlotItems.m_configID);
        return a_levelupRewardData.GetSlotByIndex(a_slotIndex).Level <= m_gamePlayerService.GetPlayerLevel() || m_gameConfigService.GameItemConfig.IsItemOwned(temp_slotItems[a_slotIndex]);
    }

    /// <summary>
    /// Puts the least used order for the player's level in an unlocked environment, not already on
    /// the board, into the slot and counts its use. Every SpecialPackageCompletedRunCount completed
    /// runs (and in the tutorial) the order carries a special package. False when no order fits.
    /// </summary>
    private bool SetNewWorkOrder(int a_slotIndex, LevelupRewardData a_levelupRewardData, StackManager a_stackManager, bool a_isTutorial)
    {
        GamePlayerData temp_data = m_gamePlayerService.Data;
        int temp_level = m_gamePlayerService.GetPlayerLevel();

        List<WorkOrderData> temp_ordersOnBoard = new List<WorkOrderData>();
        foreach (PlayerSlotData temp_slot in GetSlotData())
        {
            if (temp_slot.IsWorkOrder())
            {
                temp_ordersOnBoard.Add(m_workOrderRepository.GetOrderByID(temp_slot.WorkOrderId));
            }
        }

        if (temp_data.WorkOrderRecords == null)
        {
            temp_data.WorkOrderRecords = new List<WorkOrderRecord>();
        }

        // The unlocked environments (the default one before any) in a random order: the first
        // with a free order for the level gives it.
        List<EnvironmentType> temp_environments = a_levelupRewardData.GetAvailableEnvironments(temp_level);
        if (temp_environments.Count == 0)
        {
            temp_environments.Add(default(EnvironmentType));
        }

        List<WorkOrderData> temp_orders = new List<WorkOrderData>();
        foreach (EnvironmentType temp_environment in temp_environments.OrderBy(a_environment => Random.value))
        {
            temp_orders = m_workOrderRepository.GetOrdersQuery(temp_level, temp_environment, 1, temp_data.WorkOrderRecords, temp_ordersOnBoard);
            if (temp_orders.Count > 0)
            {
                break;
            }
        }

        if (temp_orders.Count == 0)
        {
            return false;
        }

        WorkOrderData temp_order = temp_orders[0];
        PlayerSlotData temp_slotData = GetSlotData()[a_slotIndex];
        temp_slotData.SetWorkOrder(temp_order.ID);
        temp_slotData.ClearSpecialPackage();

        if (a_isTutorial || temp_data.SpecialPackageCounter <= 0)
        {
            temp_slotData.SetSpecialPackage(Random.Range(0, a_stackManager.GetStackByID(temp_order.StackID).Packages.Count));

            if (!a_isTutorial)
            {
                temp_data.SpecialPackageCounter = m_gameBalanceService.Data.SpecialPackageCompletedRunCount;
            }
        }

        WorkOrderRecord temp_record = temp_data.WorkOrderRecords.Find(a_record => a_record.WorkOrderId == temp_order.ID);
        if (temp_record == null)
        {
            temp_record = new WorkOrderRecord { WorkOrderId = temp_order.ID };
            temp_data.WorkOrderRecords.Add(temp_record);
        }
        temp_record.UseCount++;

        return true;
    }

    #endregion
}
