/*
 * Computes order-board slot timers from player slot data, level-based wait times and a supplied
 * current time. SetServices must run before the other methods, which read the player and balance
 * services. ComposeUiDataItem builds one display string per board slot, and GetFinishedTimers
 * returns the indexes of timer slots whose wait has passed.
 */
using System;
using System.Collections.Generic;

public class OrderBoardTimerLogic
{
    #region Member Variables

    private GamePlayerService m_gamePlayerService;
    private GameBalanceService m_gameBalanceService;
    private GameConfigService m_gameConfigService;

    #endregion

    #region Public Methods
    public List<TimerSlotUIDataItem> ComposeUiDataItem(DateTime a_now)
    {
        var uiSlotCollection = new List<TimerSlotUIDataItem>();
        // Runs GameConstants.ORDER_BOARD_SLOTS times and indexes SlotData directly, so SlotData
        // must be non-null and hold at least that many entries. GetFinishedTimers instead walks
        // SlotData's own count and returns an empty list when it is null.
        for (int i = 0; i < GameConstants.ORDER_BOARD_SLOTS; ++i)
        {
            var timeSpan = this.GetTimeRemaining(a_now, i);
            var slotUIData = new TimerSlotUIDataItem
            {
                TimeToWait = timeSpan.ToString(),
            };
            uiSlotCollection.Add(slotUIData);
        }
        return uiSlotCollection;
    }

    public List<int> GetFinishedTimers(DateTime a_now)
    {
        var uiSlotCollection = new List<int>();

        if (m_gamePlayerService.Data.SlotData == null)
        {
            return uiSlotCollection;
        }

        for (int index = 0; index < m_gamePlayerService.Data.SlotData.Count; index++)
        {
            PlayerSlotData lSlotData = m_gamePlayerService.Data.SlotData[index];

            // If it's not a timer skip this
            if (!lSlotData.IsTimer())
            {
                continue;
            }

            // The wait length comes from the player's current level, and TimerUtility decides
            // completion from the stored start time rather than from a_now.
            if (TimerUtility.IsTimerComplete(DateTime.FromFileTimeUtc(lSlotData.StartTime).ToFileTimeUtc(), m_gameBalanceService.Data.GetTimeToWaitByLevel(m_gamePlayerService.GetPlayerLevel())))
            {
                uiSlotCollection.Add(index);
            }
        }

        return uiSlotCollection;
    }

    public void SetServices(GamePlayerService a_gamePlayerService, GameBalanceService a_gameBalanceService, GameConfigService a_gameConfigService)
    {
        m_gamePlayerService = a_gamePlayerService;
        m_gameBalanceService = a_gameBalanceService;
        m_gameConfigService = a_gameConfigService;
    }
    #endregion

    #region Private Methods

    private TimeSpan GetTimeRemaining(DateTime a_now, int a_slotIndex)
    {
        var currentPlayerSlot = m_gamePlayerService.Data.SlotData[a_slotIndex];

        if (!currentPlayerSlot.IsTimer())
            return TimeSpan.FromSeconds(m_gameBalanceService.Data.GetTimeToWaitByLevel(m_gamePlayerService.GetPlayerLevel()));

        var maxTime = TimeSpan.FromSeconds(m_gameBalanceService.Data.GetTimeToWaitByLevel(m_gamePlayerService.GetPlayerLevel()));

        var packageStartTime = DateTime.FromFileTimeUtc(currentPlayerSlot.StartTime);

        var timeSpanElapsed = a_now - packageStartTime;
        var remaining = maxTime - timeSpanElapsed;

        // Example: a 600 s wait started 250.7 s ago leaves 349.3 s, which is truncated below to
        // 349 and shown as "00:05:49". A wait started 700 s ago clamps to "00:00:00".
        if (remaining < TimeSpan.Zero)
        {
            remaining = TimeSpan.Zero;
        }

        // The int cast drops fractional seconds, so the display string carries no fraction digits.
        remaining = TimeSpan.FromSeconds((int)remaining.TotalSeconds);

        return remaining;
    }
    #endregion
}
