/*
 * On each UPDATE_TIMERS tick, updates the order board's timer slots with the sent time. It then
 * raises ON_WORK_ORDER_TIMER_FINISHED for each slot whose timer has ended. The updated timers go
 * to the UI only while the board screen is the current state.
 */
using PriraRen.Skeleton;
using System;
using System.Collections.Generic;

public class ChangeWorkOrderTimeCommand : AbstractCommand
{
    private BoosterMachineManager m_boosterMachineManager;
    private OrderBoardManager m_orderBoardManager;
    private GameStateMachine m_gameStateMachine;

    public ChangeWorkOrderTimeCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_boosterMachineManager = a_dependancyContainer.Get<BoosterMachineManager>();
        m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

    protected override void Execute(object[] a_data)
    {
        DateTime currentTime = (DateTime)a_data[0];

        // Timer slots are updated on every tick, whatever screen is showing, so board state keeps
        // pace with time.
        List<TimerSlotUIDataItem> timerSlots = m_orderBoardManager.UpdateTimerSlotItems(currentTime);

        ProcessFinishedTimers(m_orderBoardManager.GetFinishedTimers(currentTime));

        // Outside MENU_WORKORDER_SELECT the timer list is computed but not sent.
        if(m_gameStateMachine.CurrentState == GameState.MENU_WORKORDER_SELECT)
        {
            m_messageService.Send("UPDATE_WORK_ORDER_TIMERS", timerSlots);
        }
    }

    /// <summary>
    /// Sends one message per slot index in list order, so an empty list sends nothing.
    /// </summary>
    private void ProcessFinishedTimers(List<int> a_slotIndices)
    {
        for (int i = 0; i < a_slotIndices.Count; i++)
        {
            m_messageService.Send("ON_WORK_ORDER_TIMER_FINISHED", a_slotIndices[i]);
        }
    }
}
