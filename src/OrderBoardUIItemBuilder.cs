/*
 * Builds one UI entry for each order board slot, from index 0 up to ORDER_BOARD_SLOTS, based on
 * the player's saved slot data. A slot holding a work order becomes a WorkOrderUIDataItem filled
 * from the matching work order, character and environment assets. A timer slot becomes a
 * TimerSlotUIDataItem showing the remaining wait, and any other slot becomes an unavailable-slot
 * item carrying its unlock level. Services are fetched in Awake, so building depends on it having
 * run. A passed finished work order marks its slot as completed in a run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OrderBoardUIItemBuilder : MonoBehaviour
{
    private GameConfigService m_gameConfigService;
    private GameBalanceService m_gameBalanceService;
    private GamePlayerService m_gamePlayerService;

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_gameBalanceService = ServiceLocator.GetService<GameBalanceService>();
        m_gamePlayerService = ServiceLocator.GetService<GamePlayerService>();
    }

    public List<ISlotable> GetOrderBoardSlotUiItems(List<WorkOrderData> a_workOrders, StackManager a_stackManager, LocalisationData a_localisationData, WorkOrderUILibrary a_workOrderUILibrary, CharacterData a_characterData, LevelupRewardData a_levelupRewardData, ISlotable a_finishedWorkOrder = null)
    {
        var l_slotUiItems = new List<ISlotable>();
        var l_playerSlotData = m_gamePlayerService.Data.SlotData;
        var l_orderBoardSlotConfigID = m_gameConfigService.GameConfig.OrderBoardSlotItems.m_configID;

        // These shop items are indexed by slot index for unavailable slots, so the list needs an
        // entry at each such index.
        var l_orderBoardSlotItems = m_gameConfigService.GameItemConfig.GetShopItems<OrderBoardSlotNonConsumable>(l_orderBoardSlotConfigID);
        // This stays empty when no finished order is passed, so no real work order ID matches it.
        var l_workOrderId = string.Empty;

        if (a_finishedWorkOrder != null)
        {
            l_workOrderId = a_finishedWorkOrder.WorkOrderID;
        }
        
        var firstLockToBeSet = false;
        
        for (int slotIndex = 0; slotIndex < GameConstants.ORDER_BOARD_SLOTS; slotIndex++)
        {
            if (m_gamePlayerService.Data.SlotData[slotIndex].IsWorkOrder())
            {
                // The lookup returns null when no order has the slot's ID, and reading its ID then
                // throws NullReferenceException.
                WorkOrderData workOrderData = GetWorkOrderDataById(m_gamePlayerService.Data.SlotData[slotIndex].WorkOrderId, a_workOrders);

                var l_isFinishedWorkOrderSlot = l_workOrderId == workOrderData.ID;

                WorkOrderUIDataItem workOrderUiDataItem = new WorkOrderUIDataItem
                {
                    WorkOrderID = workOrderData.ID,
                    GoldValue = workOrderData.CoinReward,
                    DeliveryTime = workOrderData.TimeLimit,
                    Stack = a_stackManager.GetStackByID(workOrderData.StackID),
                    PinSprite = a_characterData.GetCharacterByName(workOrderData.CharacterName).PinSprite,
                    CharacterSprite = a_characterData.GetCharacterByName(workOrderData.CharacterName).Sprite,
                    StampSprite = a_workOrderUILibrary.GetStampSpriteByEnvironment(workOrderData.EnvironmentType),
                    RequestCardSprite = a_workOrderUILibrary.GetRequestCardSpriteByEnvironment(workOrderData.EnvironmentType),
                    GoldenRequestCardSprite = a_workOrderUILibrary.GetGoldenRequestCardSpriteByEnvironment(workOrderData.EnvironmentType),
                    CompletedInARun = l_isFinishedWorkOrderSlot,
                    EnvironmentString = a_workOrderUILibrary.GetEnvironmentStringByEnvironment(workOrderData.EnvironmentType),
                    HasSpecialPackage = m_gamePlayerService.Data.SlotData[slotIndex].HasSpecialPackage,
                    SpecialPackageIndex = m_gamePlayerService.Data.SlotData[slotIndex].SpecialPackageIndex
                };
                l_slotUiItems.Add(workOrderUiDataItem);
            }
            else if (m_gamePlayerService.Data.SlotData[slotIndex].IsTimer())
            {
                // Remaining time is computed from the slot's start time and the wait length for
                // the player's current level, then turned into a string.
                var l_timerItem = new TimerSlotUIDataItem
                {
                    WorkOrderID = string.Empty,
                    WorkBoardRightPanelTopText = "IN A HURRY?",
                    WorkBoardRightPanelBottomText = "SKIP THE TIMER TO GET A NEW ORDER NOW",
                    TimeToWait = TimerUtility.GetRemainingTimeSpan(
                        l_playerSlotData[slotIndex].StartTime,
                        m_gameBalanceService.Data.GetTimeToWaitByLevel(m_gamePlayerService.GetPlayerLevel()))
                        .ToString(),
                    TimerBackgroundImage = a_workOrderUILibrary.TimerBackgroundSprite,
                };
                l_slotUiItems.Add(l_timerItem);
            }
            else
            {
                var l_isFirstLockedSlot = false;
                var l_slot = a_levelupRewardData.GetSlotByIndex(slotIndex);

                // Player levels below 2 count as the tutorial, and every unavailable slot then
                // shows NONE.
                var l_isTutorialActive = m_gamePlayerService.GetPlayerLevel() < 2;

                // Only the first non-order, non-timer slot is checked against the player level;
                // later ones always show NONE.
                if (!firstLockToBeSet)
                {
                    // UNLOCKABLE means the player has reached the slot's level; LOCKED
                    // means not yet.
                    l_isFirstLockedSlot = m_gamePlayerService.GetPlayerLevel() >= l_slot.Level;
                }
                
                // For example, at player level 4 a first locked slot with level 5 shows LOCKED,
                // while one with level 3 shows UNLOCKABLE.
                WorkOrderState states = l_isFirstLockedSlot ? WorkOrderState.UNLOCKABLE : WorkOrderState.LOCKED;
                var l_unavailableSlotItem = new UnavailiableSlotUIDataItem
                {
                    WorkOrderID = string.Empty,
                    WorkOrderState = firstLockToBeSet || l_isTutorialActive ? WorkOrderState.NONE : states,
                    GameItem = l_orderBoardSlotItems[slotIndex],
                    UnlockLevel = l_slot.Level
                };

                // This is set after the first unavailable slot whatever its state, so all later
                // unavailable slots show NONE.
                firstLockToBeSet = true;
                l_slotUiItems.Add(l_unavailableSlotItem);
            }
        }

        return l_slotUiItems;
    }

    private WorkOrderData GetWorkOrderDataById(string a_workOrderId, List<WorkOrderData> a_workOrderDatas)
    {
            // Returns null when no work order has the given ID.
            return a_workOrderDatas.FirstOrDefault(a_orderData => a_orderData.ID == a_workOrderId);
    }
}
